// Stand-in for BestHTTP (not available here): an HTTP request sent through System.Net.Http.
// Send() starts it and returns the request itself, an IEnumerator whose MoveNext is true while the
// request is in flight, so a coroutine can yield it. The end of a request (Response, Exception,
// State) is set and the callback run on the player loop, through UnityEngine.PlayerLoop.Post.
// With no internet (SECURITY_OFFLINE, the offline command) a request ends as an Error with no response.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace BestHTTP
{
	public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

	public class HTTPRequest : IEnumerator
	{
		private static readonly HttpClient client = new HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };

		private readonly HTTPMethods methodType;
		private readonly OnRequestFinishedDelegate callback;
		private readonly Dictionary<string, List<string>> headers = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
		private CancellationTokenSource cancellation;
		private volatile bool abortRequested;
		private DateTime processingStarted;
		private int sendCount;

		public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
		{
			Uri = uri;
			this.methodType = methodType;
			this.callback = callback;
			Timeout = TimeSpan.FromSeconds(60);
			State = HTTPRequestStates.Initial;
		}

		// The game's own short forms. With no callback, the caller yields Send() and then reads
		// State and Response. The data of a post or put is the JSON text of the body.
		public static HTTPRequest CreateGet(string url)
		{
			return new HTTPRequest(new Uri(url), HTTPMethods.Get, null);
		}

		public static HTTPRequest CreatePost(string url, string data)
		{
			return WithJsonBody(new HTTPRequest(new Uri(url), HTTPMethods.Post, null), data);
		}

		public static HTTPRequest CreatePut(string url, string data)
		{
			return WithJsonBody(new HTTPRequest(new Uri(url), HTTPMethods.Put, null), data);
		}

		public static HTTPRequest CreateDelete(string url)
		{
			return new HTTPRequest(new Uri(url), HTTPMethods.Delete, null);
		}

		private static HTTPRequest WithJsonBody(HTTPRequest request, string data)
		{
			request.RawData = Encoding.UTF8.GetBytes(data ?? string.Empty);
			request.SetHeader("Content-Type", "application/json");
			return request;
		}

		public Uri Uri { get; private set; }

		public byte[] RawData { get; set; }

		public TimeSpan Timeout { get; set; }

		public HTTPRequestStates State { get; private set; }

		public Exception Exception { get; private set; }

		public HTTPResponse Response { get; private set; }

		// True once the request ended by its timeout, or while it is still in flight past it.
		public bool IsTimedOut
		{
			get
			{
				return State == HTTPRequestStates.TimedOut
					|| (State == HTTPRequestStates.Processing && DateTime.UtcNow - processingStarted > Timeout);
			}
		}

		// Adds one more value to the header.
		public void AddHeader(string name, string value)
		{
			List<string> values;
			if (!headers.TryGetValue(name, out values))
			{
				headers.Add(name, values = new List<string>());
			}
			values.Add(value);
		}

		// Replaces every value of the header with this one.
		public void SetHeader(string name, string value)
		{
			headers[name] = new List<string> { value };
		}

		public string DumpHeaders()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, List<string>> header in headers)
			{
				foreach (string value in header.Value)
				{
					sb.Append(header.Key).Append(": ").Append(value).Append("\r\n");
				}
			}
			return sb.ToString();
		}

		public HTTPRequest Send()
		{
			if (State == HTTPRequestStates.Queued || State == HTTPRequestStates.Processing)
			{
				return this;
			}
			int generation = ++sendCount;
			Response = null;
			Exception = null;
			abortRequested = false;
			State = HTTPRequestStates.Processing;
			processingStarted = DateTime.UtcNow;

			HttpRequestMessage message;
			try
			{
				if (UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.NotReachable)
				{
					throw new HttpRequestException("Network is unreachable", new System.Net.Sockets.SocketException((int)System.Net.Sockets.SocketError.NetworkUnreachable));
				}
				message = BuildMessage();
			}
			catch (Exception e)
			{
				UnityEngine.PlayerLoop.Post(() => Finish(generation, HTTPRequestStates.Error, null, e));
				return this;
			}
			CancellationTokenSource cts = cancellation = new CancellationTokenSource();
			if (Timeout > TimeSpan.Zero && Timeout.TotalMilliseconds < int.MaxValue)
			{
				cts.CancelAfter(Timeout);
			}
			System.Threading.Tasks.Task.Run(() => Run(message, cts, generation));
			return this;
		}

		// Stops a request in flight; it ends as Aborted with no response.
		public void Abort()
		{
			if (State != HTTPRequestStates.Processing || cancellation == null)
			{
				return;
			}
			abortRequested = true;
			cancellation.Cancel();
		}

		private HttpRequestMessage BuildMessage()
		{
			HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(methodType.ToString().ToUpperInvariant()), Uri);
			if (RawData != null)
			{
				message.Content = new ByteArrayContent(RawData);
			}
			foreach (KeyValuePair<string, List<string>> header in headers)
			{
				if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value) && message.Content != null)
				{
					message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
				}
			}
			return message;
		}

		private async System.Threading.Tasks.Task Run(HttpRequestMessage message, CancellationTokenSource cts, int generation)
		{
			HTTPRequestStates end;
			HTTPResponse response = null;
			Exception error = null;
			try
			{
				using (message)
				using (HttpResponseMessage answer = await client.SendAsync(message, cts.Token).ConfigureAwait(false))
				{
					byte[] data = await answer.Content.ReadAsByteArrayAsync(cts.Token).ConfigureAwait(false);
					response = new HTTPResponse((int)answer.StatusCode, data);
					end = HTTPRequestStates.Finished;
				}
			}
			catch (OperationCanceledException) when (cts.IsCancellationRequested)
			{
				end = abortRequested ? HTTPRequestStates.Aborted : HTTPRequestStates.TimedOut;
			}
			catch (Exception e)
			{
				end = HTTPRequestStates.Error;
				error = e;
			}
			UnityEngine.PlayerLoop.Post(() =>
			{
				cts.Dispose();
				Finish(generation, end, response, error);
			});
		}

		private void Finish(int generation, HTTPRequestStates end, HTTPResponse response, Exception error)
		{
			// An answer to an earlier Send of the same request is dropped.
			if (generation != sendCount)
			{
				return;
			}
			cancellation = null;
			Response = response;
			Exception = error;
			State = end;
			if (callback == null)
			{
				return;
			}
			try
			{
				callback(this, response);
			}
			catch (Exception e)
			{
				HTTPManager.Logger.Exception("HTTPRequest", "CallCallback", e);
			}
		}

		object IEnumerator.Current
		{
			get
			{
				return null;
			}
		}

		bool IEnumerator.MoveNext()
		{
			return State < HTTPRequestStates.Finished;
		}

		void IEnumerator.Reset()
		{
		}
	}
}
