// The BestHTTP fragments (src/BestHTTP): each one's own job, run on input made here, one line each.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BestHTTP;
using BestHTTP.Caching;
using BestHTTP.Decompression.Zlib;
using BestHTTP.Extensions;
using BestHTTP.Forms;
using BestHTTP.JSON;
using BestHTTP.SignalR.Messages;
using BestHTTP.SignalRCore.Messages;
using BestHTTP.SocketIO;
using BestHTTP.SocketIO.JsonEncoders;

/// <summary>
/// Stateless; Program.Main calls Run second. Each block builds its own input, calls one helper and
/// prints one line. No block reads another block's variables, so blocks can be removed one at a
/// time.
/// </summary>
public static class BestHttpExample
{
	/// <summary>
	/// Counts OnHeartbeatUpdate calls and ignores the elapsed time, so Beats equals the number of
	/// updates delivered to this instance.
	/// </summary>
	private sealed class Subscriber : IHeartbeat
	{
		public int Beats;

		public void OnHeartbeatUpdate(TimeSpan dif)
		{
			Beats++;
		}
	}

	public static void Run()
	{
		Console.WriteLine("== BestHTTP");

		HeaderParser header = new HeaderParser("gzip, deflate;q=0.5, br");
		// Options may be null when a value has no parameters, so the parenthesised list is
		// appended only when it is set.
		Console.WriteLine("HeaderParser \"gzip, deflate;q=0.5, br\": " + string.Join(" | ", header.Values.Select(v => v.Key + (v.Options == null ? "" : " (" + string.Join(", ", v.Options) + ")"))));

		WWWAuthenticateHeaderParser auth = new WWWAuthenticateHeaderParser("Digest realm=\"api@example.com\", qop=\"auth\", nonce=\"dcd98b7102dd2f0e\"");
		HeaderValue realm;
		auth.TryGet("realm", out realm);
		// Values[0] is printed as the scheme, and the values from index 1 on are printed as
		// name=value parameters.
		Console.WriteLine("WWWAuthenticateHeaderParser: scheme " + auth.Values[0].Key + ", " + string.Join(", ", auth.Values.Skip(1).Select(v => v.Key + "=" + v.Value)) + "; TryGet(\"realm\") " + realm.Value);

		HTTPUrlEncodedForm form = new HTTPUrlEncodedForm();
		form.AddField("name", "Jan Kowalski");
		// The Polish letters, '&' and, in the binary field, '+' all need percent-escaping in a
		// URL-encoded body, so the output shows each escape.
		form.AddField("city", "Łódź & co");
		form.AddBinaryData("note", Encoding.UTF8.GetBytes("a+b"));
		// The request is never sent; it only gives PrepareRequest a place to put its headers,
		// which DumpHeaders then prints.
		HTTPRequest request = new HTTPRequest(new Uri("http://127.0.0.1/form"), HTTPMethods.Post, null);
		form.PrepareRequest(request);
		Console.WriteLine("HTTPUrlEncodedForm: " + Encoding.UTF8.GetString(form.GetData()) + " with " + request.DumpHeaders().Trim());

		HeartbeatManager heartbeats = new HeartbeatManager();
		Subscriber first = new Subscriber();
		Subscriber second = new Subscriber();
		heartbeats.Subscribe(first);
		heartbeats.Subscribe(second);
		// Subscribing first again lets its count show whether a duplicate subscription doubles its
		// callbacks.
		heartbeats.Subscribe(first);
		heartbeats.Update();
		heartbeats.Update();
		heartbeats.Unsubscribe(second);
		heartbeats.Update();
		Console.WriteLine("HeartbeatManager: 3 updates (the first only starts the clock), second unsubscribed after 2: first got " + first.Beats + ", second got " + second.Beats);

		// Seed 1 is the Adler-32 start value (a = 1, b = 0); offset 0 and length 9 cover all of
		// "Wikipedia".
		uint adler = Adler.Adler32(1, Encoding.ASCII.GetBytes("Wikipedia"), 0, 9);
		Console.WriteLine("Adler.Adler32(\"Wikipedia\"): 0x" + adler.ToString("X8"));

		Uri page = new Uri("http://example.com/page");
		object lockA = HTTPCacheFileLock.Acquire(page);
		object lockB = HTTPCacheFileLock.Acquire(page);
		// lockA and lockB are taken before Remove and lockC after it, so reference equality shows
		// whether Remove dropped the stored lock.
		HTTPCacheFileLock.Remove(page);
		object lockC = HTTPCacheFileLock.Acquire(page);
		HTTPCacheFileLock.Clear();
		// 50UL * 1024 * 1024 = 52,428,800 bytes, computed as ulong because of the UL suffix.
		HTTPCacheMaintananceParams maintenance = new HTTPCacheMaintananceParams(TimeSpan.FromDays(7), 50UL * 1024 * 1024);
		Console.WriteLine("HTTPCacheFileLock: same Uri same lock " + ReferenceEquals(lockA, lockB) + ", after Remove a new lock " + !ReferenceEquals(lockA, lockC) + "; maintenance params: older than " + maintenance.DeleteOlder.TotalDays + " days, max " + maintenance.MaxCacheSize + " bytes");

		UriComparer comparer = new UriComparer();
		Console.WriteLine("UriComparer: http://example.com = http://example.com/ " + comparer.Equals(new Uri("http://example.com"), new Uri("http://example.com/")) + ", = http://example.com/a " + comparer.Equals(new Uri("http://example.com"), new Uri("http://example.com/a")));

		IServerMessage multi = new MultiMessage();
		// M mixes a hub call (H, M, A), a progress entry (I, P) and a bare string; the casts below
		// rely on Data keeping that order, index 0 to 2.
		multi.Parse(Json.Decode("{\"C\":\"d-9,1|A,0\",\"S\":1,\"G\":\"group\",\"L\":2000,\"M\":[{\"H\":\"chat\",\"M\":\"send\",\"A\":[\"hi\",2]},{\"I\":\"P|3\",\"P\":{\"I\":\"3\",\"D\":50}},\"raw\"]}"));
		MultiMessage batch = (MultiMessage)multi;
		MethodCallMessage call = (MethodCallMessage)batch.Data[0];
		ProgressMessage progress = (ProgressMessage)batch.Data[1];
		Console.WriteLine("SignalR MultiMessage: id " + batch.MessageId + ", init " + batch.IsInitialization + ", poll " + batch.PollDelay.Value.TotalSeconds + " s, " + string.Join(", ", batch.Data.Select(m => m.Type)) + ": " + call.Hub + "." + call.Method + "(" + string.Join(", ", call.Arguments) + "), progress " + progress.InvocationId + " at " + progress.Progress + "%, data " + ((DataMessage)batch.Data[2]).Data);

		IServerMessage result = new ResultMessage();
		result.Parse(Json.Decode("{\"I\":\"7\",\"R\":{\"total\":42},\"S\":{\"room\":\"lobby\"}}"));
		ResultMessage answer = (ResultMessage)result;
		Console.WriteLine("SignalR ResultMessage: invocation " + answer.InvocationId + " returned " + Json.Encode(answer.ReturnValue) + ", state room " + answer.State["room"]);

		Dictionary<string, object> core = (Dictionary<string, object>)Json.Decode("{\"type\":5,\"invocationId\":\"123\"}");
		// Nothing is parsed here: only invocationId is copied from the dictionary, and cancel.type
		// is printed next to the JSON's type 5 so the two can be compared.
		CancelInvocationMessage cancel = new CancelInvocationMessage { invocationId = (string)core["invocationId"] };
		Console.WriteLine("SignalR Core CancelInvocationMessage: type " + cancel.type + " (" + (int)cancel.type + " = the JSON's " + core["type"] + "), invocation " + cancel.invocationId);

		HandshakeData handshake = new HandshakeData();
		bool parsed = handshake.Parse("{\"sid\":\"lv_VI97HAXpY6yYWAAAC\",\"upgrades\":[\"websocket\"],\"pingInterval\":25000,\"pingTimeout\":5000}");
		// The truncated text on the right shows what Parse returns for cut-off JSON.
		Console.WriteLine("Socket.IO HandshakeData: parsed " + parsed + ", sid " + handshake.Sid + ", upgrades " + string.Join(",", handshake.Upgrades) + ", ping every " + handshake.PingInterval.TotalSeconds + " s, timeout " + handshake.PingTimeout.TotalSeconds + " s; malformed text parsed " + new HandshakeData().Parse("{\"sid\":"));

		DefaultJSonEncoder encoder = new DefaultJSonEncoder();
		// The object holds one value of each JSON kind, so Encode has every kind to write back.
		List<object> packet = encoder.Decode("[\"chat message\",{\"text\":\"cześć\",\"count\":3,\"ok\":true,\"none\":null}]");
		Console.WriteLine("DefaultJSonEncoder: decoded " + packet.Count + " items (" + packet[0] + ", " + packet[1].GetType().Name + "), encoded back " + encoder.Encode(packet));
	}
}
