// The BestHTTP fragments' own jobs (src/BestHTTP), each on input with a known answer.
using System;
using System.Collections.Generic;
using System.Text;
using BestHTTP;
using BestHTTP.Caching;
using BestHTTP.Decompression.Zlib;
using BestHTTP.Extensions;
using BestHTTP.Forms;
using BestHTTP.JSON;
using BestHTTP.SignalR;
using BestHTTP.SignalR.Messages;
using BestHTTP.SocketIO;
using Xunit;

namespace Security.Tests
{
	public class BestHttpTests
	{
		/// <summary>
		/// Counts each OnHeartbeatUpdate call it receives, so the heartbeat test can read how many
		/// updates reached each subscriber.
		/// </summary>
		private sealed class Subscriber : IHeartbeat
		{
			public int Beats;

			public void OnHeartbeatUpdate(TimeSpan dif)
			{
				Beats++;
			}
		}

		[Fact]
		public void HeaderParser_ReadsItemsValuesAndOptions()
		{
			// The header has three comma-separated items: a bare token, a key=value pair, and a
			// token carrying a ;q= option. The option is reached through TryGetOption on its own
			// item, not through the parser's TryGet.
			HeaderParser parser = new HeaderParser("no-cache, max-age=60, deflate;q=0.5");

			Assert.Equal(3, parser.Values.Count);
			Assert.Equal("no-cache", parser.Values[0].Key);
			HeaderValue maxAge;
			Assert.True(parser.TryGet("max-age", out maxAge));
			Assert.Equal("60", maxAge.Value);
			HeaderValue q;
			Assert.True(parser.Values[2].TryGetOption("q", out q));
			Assert.Equal("0.5", q.Value);
			// A key absent from the header makes TryGet return false and leaves the out value
			// null.
			HeaderValue missing;
			Assert.False(parser.TryGet("private", out missing));
			Assert.Null(missing);
		}

		[Fact]
		public void WWWAuthenticateHeaderParser_ReadsSchemeAndQuotedParameters()
		{
			// The scheme comes back lowercased as the first item's key. Quoted values lose their
			// quotes but keep inner commas, so "auth,auth-int" stays one value. The unquoted FALSE
			// keeps its case.
			WWWAuthenticateHeaderParser parser = new WWWAuthenticateHeaderParser("Digest realm=\"api@example.com\", qop=\"auth,auth-int\", stale=FALSE");

			Assert.Equal("digest", parser.Values[0].Key);
			HeaderValue value;
			Assert.True(parser.TryGet("realm", out value));
			Assert.Equal("api@example.com", value.Value);
			Assert.True(parser.TryGet("qop", out value));
			Assert.Equal("auth,auth-int", value.Value);
			Assert.True(parser.TryGet("stale", out value));
			Assert.Equal("FALSE", value.Value);
		}

		[Fact]
		public void HTTPUrlEncodedForm_EncodesFieldsAndSetsContentType()
		{
			HTTPUrlEncodedForm form = new HTTPUrlEncodedForm();
			form.AddField("name", "Jan Kowalski");
			form.AddField("city", "Łódź & co");
			form.AddBinaryData("note", Encoding.UTF8.GetBytes("a+b"));
			HTTPRequest request = new HTTPRequest(new Uri("http://127.0.0.1/"), HTTPMethods.Post, null);
			form.PrepareRequest(request);

			// Each value is UTF-8 encoded and then percent-encoded: space becomes %20, & becomes
			// %26, + becomes %2B, and each non-ASCII letter becomes its UTF-8 bytes. Fields are
			// joined by & in the order added, and binary data comes out like text.
			Assert.Equal("name=Jan%20Kowalski&city=%C5%81%C3%B3d%C5%BA%20%26%20co&note=a%2Bb", Encoding.UTF8.GetString(form.GetData()));
			// After GetData the form reports no pending change, and HasBinary records that
			// AddBinaryData was used.
			Assert.False(form.IsChanged);
			Assert.True(form.HasBinary);
			// PrepareRequest is what puts the urlencoded Content-Type on the request, so it must
			// run before the headers are dumped.
			Assert.Contains("Content-Type: application/x-www-form-urlencoded", request.DumpHeaders());
		}

		[Fact]
		public void HeartbeatManager_SendsUpdatesToSubscribersOnly()
		{
			HeartbeatManager manager = new HeartbeatManager();
			Subscriber first = new Subscriber();
			Subscriber second = new Subscriber();
			// first is subscribed twice and second once, so the expected counts pin down how a
			// repeated Subscribe is handled.
			manager.Subscribe(first);
			manager.Subscribe(first);
			manager.Subscribe(second);

			manager.Update();
			manager.Update();
			// second is removed before the last Update, so its count covers only the Updates made
			// while it was subscribed.
			manager.Unsubscribe(second);
			manager.Update();

			Assert.Equal(2, first.Beats);
			Assert.Equal(1, second.Beats);
		}

		[Fact]
		public void Adler32_GivesTheKnownChecksum()
		{
			// "Wikipedia" is the widely quoted Adler-32 example. Seeded with 1, a null buffer of
			// length 0 returns the seed unchanged.
			Assert.Equal(0x11E60398u, Adler.Adler32(1, Encoding.ASCII.GetBytes("Wikipedia"), 0, 9));
			Assert.Equal(1u, Adler.Adler32(1, null, 0, 0));
		}

		[Fact]
		public void HTTPCacheFileLock_GivesOneLockPerUriUntilRemoved()
		{
			Uri uri = new Uri("http://example.com/cache-test");
			// The same URI gives back the same lock object, while a different URI gets its own
			// object.
			object first = HTTPCacheFileLock.Acquire(uri);
			object again = HTTPCacheFileLock.Acquire(uri);
			object other = HTTPCacheFileLock.Acquire(new Uri("http://example.com/other"));
			// Remove drops the URI's entry, so the next Acquire hands out a new object. The final
			// Remove clears this shared static state so other tests do not see the entry.
			HTTPCacheFileLock.Remove(uri);
			object afterRemove = HTTPCacheFileLock.Acquire(uri);
			HTTPCacheFileLock.Remove(uri);

			Assert.Same(first, again);
			Assert.NotSame(first, other);
			Assert.NotSame(first, afterRemove);
		}

		[Fact]
		public void UriComparer_TreatsNoPathAsRootPath()
		{
			UriComparer comparer = new UriComparer();

			// A URI with no path compares equal to the same URI with "/" and hashes the same, so
			// the two act as one key in a dictionary.
			Assert.True(comparer.Equals(new Uri("http://example.com"), new Uri("http://example.com/")));
			Assert.Equal(comparer.GetHashCode(new Uri("http://example.com")), comparer.GetHashCode(new Uri("http://example.com/")));
			Assert.False(comparer.Equals(new Uri("http://example.com/a"), new Uri("http://example.com/b")));
		}

		[Fact]
		public void SignalR_MultiMessage_ParsesBatchIntoTypedMessages()
		{
			IServerMessage message = new MultiMessage();
			// The message-id string goes to MessageId and the "group" string to GroupsToken, and
			// the two flags set to 1 both read as true. L is given in milliseconds. M holds a
			// batch of three inner messages of different shapes.
			message.Parse(Json.Decode("{\"C\":\"d-9,1\",\"S\":1,\"G\":\"group\",\"T\":1,\"L\":2000,\"M\":[{\"H\":\"chat\",\"M\":\"send\",\"A\":[\"hi\",2],\"S\":{\"room\":\"lobby\"}},{\"I\":\"P|3\",\"P\":{\"I\":\"3\",\"D\":50}},\"raw\"]}"));
			MultiMessage multi = (MultiMessage)message;

			Assert.Equal(MessageTypes.Multiple, message.Type);
			Assert.Equal("d-9,1", multi.MessageId);
			Assert.True(multi.IsInitialization);
			Assert.True(multi.ShouldReconnect);
			Assert.Equal("group", multi.GroupsToken);
			// L is 2000, read as milliseconds, so PollDelay is 2 seconds.
			Assert.Equal(TimeSpan.FromSeconds(2), multi.PollDelay);
			Assert.Equal(new[] { MessageTypes.MethodCall, MessageTypes.Progress, MessageTypes.Data }, multi.Data.ConvertAll(m => m.Type).ToArray());
			MethodCallMessage call = (MethodCallMessage)multi.Data[0];
			Assert.Equal("chat", call.Hub);
			Assert.Equal("send", call.Method);
			// Json.Decode yields JSON numbers as double, which is why the argument 2 is expected
			// as 2.0.
			Assert.Equal(new object[] { "hi", 2.0 }, call.Arguments);
			Assert.Equal("lobby", call.State["room"]);
			ProgressMessage progress = (ProgressMessage)multi.Data[1];
			// The progress id arrives as the string "3" and is converted to a ulong.
			Assert.Equal(3UL, progress.InvocationId);
			Assert.Equal(50.0, progress.Progress);
			Assert.Equal("raw", ((DataMessage)multi.Data[2]).Data);
		}

		[Fact]
		public void SignalR_ResultMessage_ReadsIdReturnValueAndState()
		{
			IServerMessage message = new ResultMessage();
			message.Parse(Json.Decode("{\"I\":\"7\",\"R\":42,\"S\":{\"room\":\"lobby\"}}"));
			ResultMessage result = (ResultMessage)message;

			Assert.Equal(MessageTypes.Result, message.Type);
			// The id string "7" becomes 7UL, and the numeric result 42 comes back as the double
			// 42.0.
			Assert.Equal(7UL, result.InvocationId);
			Assert.Equal(42.0, result.ReturnValue);
			Assert.Equal("lobby", result.State["room"]);
		}

		[Fact]
		public void SocketIO_HandshakeData_ParsesTheHandshake()
		{
			HandshakeData data = new HandshakeData();

			// pingInterval and pingTimeout are in milliseconds: 25000 becomes 25 s and 5000
			// becomes 5 s.
			Assert.True(data.Parse("{\"sid\":\"lv_VI97HAXpY6yYWAAAC\",\"upgrades\":[\"websocket\"],\"pingInterval\":25000,\"pingTimeout\":5000}"));
			Assert.Equal("lv_VI97HAXpY6yYWAAAC", data.Sid);
			Assert.Equal(new List<string> { "websocket" }, data.Upgrades);
			Assert.Equal(TimeSpan.FromSeconds(25), data.PingInterval);
			Assert.Equal(TimeSpan.FromSeconds(5), data.PingTimeout);
			// Parse returns false rather than throwing on truncated JSON.
			Assert.False(new HandshakeData().Parse("{\"sid\":"));
			// Parse also returns false when JSON that is well formed has only sid and lacks the
			// other handshake fields.
			Assert.False(new HandshakeData().Parse("{\"sid\":\"x\"}"));
		}
	}
}
