// The I2 Localization fragments' own jobs (src/I2), each on input with a known answer.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using I2;
using I2.Loc;
using I2.Loc.SimpleJSON;
using UnityEngine;
using Xunit;

namespace Security.Tests
{
	/// <summary>
	/// Runs the I2 Localization helpers on inputs with known answers. It covers CSV and I2-marker
	/// parsing, line-break encoding, term paths, key/value text assets, language flags, SimpleJSON
	/// text and binary forms, event callbacks and the hidden coroutine runner. The callback and
	/// coroutine tests create GameObjects and advance the player loop. The other tests call static
	/// parsers directly.
	/// </summary>
	public class I2Tests
	{
		/// <summary>
		/// A component that records what reaches it, so the test can check that EventCallback
		/// delivered by name.
		/// </summary>
		public sealed class Receiver : MonoBehaviour
		{
			public List<Object> Received = new List<Object>();

			public void OnTranslated(Object source)
			{
				Received.Add(source);
			}
		}

		[Fact]
		public void ReadCSV_SplitsRowsAndQuotedFields()
		{
			// Quoted fields keep their commas, and a doubled quote inside quotes becomes one
			// quote. A trailing newline adds no empty row, so three lines give three rows.
			List<string[]> rows = LocalizationReader.ReadCSV("Key,English\nGreeting,\"Hello, world\"\nQuote,\"He said \"\"hi\"\"\"\n");

			Assert.Equal(3, rows.Count);
			Assert.Equal(new[] { "Key", "English" }, rows[0]);
			Assert.Equal(new[] { "Greeting", "Hello, world" }, rows[1]);
			Assert.Equal(new[] { "Quote", "He said \"hi\"" }, rows[2]);
			// The optional second argument replaces the comma as separator.
			Assert.Equal(new[] { "a", "b" }, LocalizationReader.ReadCSV("a;b", ';')[0]);
		}

		[Fact]
		public void ReadI2CSV_SplitsOnTheMarkers()
		{
			// "[ln]" ends a row and "[*]" ends a field, so the trailing "[*]" leaves an empty
			// third field: ["Start", "Start, game", ""].
			List<string[]> rows = LocalizationReader.ReadI2CSV("Key[*]English[ln]Start[*]Start, game[*]");

			Assert.Equal(2, rows.Count);
			Assert.Equal(new[] { "Key", "English" }, rows[0]);
			Assert.Equal(new[] { "Start", "Start, game", "" }, rows[1]);
		}

		[Fact]
		public void EncodeString_And_DecodeString_UseTheLineMarker()
		{
			// Each of \r\n, \n and lone \r becomes one marker, while decoding always gives \r\n.
			Assert.Equal("a<\\n>b<\\n>c<\\n>d", LocalizationReader.EncodeString("a\r\nb\nc\rd"));
			Assert.Equal("a\r\nb", LocalizationReader.DecodeString("a<\\n>b"));
			Assert.Equal(string.Empty, LocalizationReader.DecodeString(null));
		}

		[Fact]
		public void ValidateFullTerm_KeepsOnlyTheFirstSlash()
		{
			// Backslashes become slashes, then every slash after the first is dropped:
			// "Menu\Options/Title" → "Menu/Options/Title" → "Menu/OptionsTitle".
			string term = "Menu\\Options/Title";
			LocalizationReader.ValidateFullTerm(ref term);
			Assert.Equal("Menu/OptionsTitle", term);
		}

		[Fact]
		public void TextAsset_ReadLine_And_ReadTextAsset_ReadKeyValueLines()
		{
			string key, value, comment, note, tag;
			// "[ui]" is read as the tag, the text before "=" as the key and the text after "//" as
			// the note. The value is decoded, so the marker becomes \r\n.
			Assert.True(LocalizationReader.TextAsset_ReadLine("[ui]Start = Go<\\n>now // first button", out key, out value, out comment, out note, out tag));
			Assert.Equal("Start", key);
			Assert.Equal("Go\r\nnow", value);
			Assert.Equal("first button", note);
			Assert.Equal("ui", tag);
			Assert.False(LocalizationReader.TextAsset_ReadLine("no equal sign", out key, out value, out comment, out note, out tag));

			// The line without "=" is skipped and the repeated key keeps its last value, so A is
			// "3" and there are two entries.
			Dictionary<string, string> table = LocalizationReader.ReadTextAsset(new TextAsset("A = 1\r\nB = 2\nno equal sign\nA = 3\n"));
			Assert.Equal(2, table.Count);
			Assert.Equal("3", table["A"]);
			Assert.Equal("2", table["B"]);
		}

		[Fact]
		public void ReadCSVfile_MakesNewlineTheOnlyLineEnd()
		{
			string path = Path.Combine(Path.GetTempPath(), "i2-test-" + System.Guid.NewGuid().ToString("N") + ".csv");
			// Both \r\n and a lone \r must come back as \n.
			File.WriteAllText(path, "Key,English\r\nExit,Leave\rBack,Return", Encoding.UTF8);
			try
			{
				Assert.Equal("Key,English\nExit,Leave\nBack,Return", LocalizationReader.ReadCSVfile(path, Encoding.UTF8));
			}
			finally
			{
				File.Delete(path);
			}
		}

		[Fact]
		public void LanguageData_FlagsTellEnabledLoadedAndUnloadable()
		{
			// Flags 0 means enabled, loaded and unloadable. SetLoaded(false) sets 4 and
			// SetLoaded(true) clears it.
			LanguageData language = new LanguageData { Name = "English", Code = "en", Flags = 0 };
			Assert.True(language.IsEnabled());
			Assert.True(language.IsLoaded());
			Assert.True(language.CanBeUnloaded());

			language.SetLoaded(false);
			Assert.False(language.IsLoaded());
			Assert.Equal(4, language.Flags);
			language.SetLoaded(true);
			Assert.True(language.IsLoaded());
			Assert.Equal(0, language.Flags);

			// Flags 3 disables the language and blocks unloading, yet the loaded bit 4 is still
			// clear.
			LanguageData other = new LanguageData { Flags = 3 };
			Assert.False(other.IsEnabled());
			Assert.False(other.CanBeUnloaded());
			Assert.True(other.IsLoaded());
		}

		[Fact]
		public void JSONData_HoldsTextAndSerializesWithTheNarrowestTag()
		{
			// An int is kept as text, so it prints quoted.
			Assert.Equal("\"42\"", new JSONData(42).ToString());
			Assert.Equal(1.5f, new JSONData(1.5f).AsFloat);
			Assert.True(new JSONData(true).AsBool);
			Assert.Equal("\"say \\\"hi\\\"\"", new JSONData("say \"hi\"").ToString("  "));

			// BinaryWriter output is a tag byte followed by the value: 4 plus a little-endian int
			// 42, 7 for a float, and 6 plus one byte for a bool.
			Assert.Equal(new byte[] { 4, 42, 0, 0, 0 }, Serialized(new JSONData(42)));
			Assert.Equal(7, Serialized(new JSONData(1.5f))[0]);
			Assert.Equal(new byte[] { 6, 1 }, Serialized(new JSONData(true)));
			// Tag 3, then BinaryWriter's length prefix 2, then the characters "hi".
			Assert.Equal(new byte[] { 3, 2, (byte)'h', (byte)'i' }, Serialized(new JSONData("hi")));
		}

		[Fact]
		public void EventCallback_SendsItsMessageToTheTargetObject()
		{
			Receiver receiver = new GameObject("I2TestReceiver").AddComponent<Receiver>();
			GameObject source = new GameObject("I2TestSource");
			EventCallback callback = new EventCallback { Target = receiver, MethodName = "OnTranslated" };

			Assert.True(callback.HasCallback());
			Assert.False(new EventCallback().HasCallback());
			callback.Execute(source);
			// A method name the target lacks delivers nothing, so exactly one call is recorded.
			new EventCallback { Target = receiver, MethodName = "NoSuchMethod" }.Execute(source);

			Assert.Single(receiver.Received);
			Assert.Same(source, receiver.Received[0]);
		}

		[Fact]
		public void CoroutineManager_RunsTheRoutineOnItsHiddenObject()
		{
			List<int> steps = new List<int>();
			Assert.NotNull(CoroutineManager.Start(Steps(steps)));
			// Five frames cover the three yields of Steps.
			UnityEngine.PlayerLoop.RunFrames(5);

			Assert.Equal(new List<int> { 1, 2, 3 }, steps);
			// The runner lives on a lazily made object named "_Coroutiner", hidden and not saved.
			Assert.Equal("_Coroutiner", CoroutineManager.pInstance.gameObject.name);
			Assert.Equal(HideFlags.HideAndDontSave, CoroutineManager.pInstance.gameObject.hideFlags);
		}

		private static IEnumerator Steps(List<int> steps)
		{
			for (int i = 1; i <= 3; i++)
			{
				steps.Add(i);
				yield return null;
			}
		}

		private static byte[] Serialized(JSONData data)
		{
			MemoryStream stream = new MemoryStream();
			data.Serialize(new BinaryWriter(stream));
			return stream.ToArray();
		}
	}
}
