// The I2 Localization fragments (src/I2): each one's own job, run on input made here, one line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using I2;
using I2.Loc;
using I2.Loc.SimpleJSON;
using UnityEngine;

/// <summary>
/// Run feeds each I2 helper a literal input built around an edge case: quoted commas, doubled
/// quotes, comment markers, Windows line ends, flag bits and an empty callback.
/// </summary>
public static class I2Example
{
	// Receives the EventCallback's message.
	public sealed class Receiver : MonoBehaviour
	{
		/// <summary>
		/// Holds the names of the sources passed to OnLanguageChanged, in call order, with "null"
		/// recorded for a null source.
		/// </summary>
		public List<string> Received = new List<string>();

		public void OnLanguageChanged(UnityEngine.Object source)
		{
			Received.Add(source == null ? "null" : source.name);
		}
	}

	public static void Run()
	{
		Console.WriteLine("== I2 Localization");

		// The quoted fields contain a comma and doubled quotes, so the row count and fields show
		// whether quoting is honoured.
		List<string[]> csv = LocalizationReader.ReadCSV("Key,English,Polish\nGreeting,\"Hello, world\",Cześć\nQuote,\"He said \"\"hi\"\"\",\"Powiedział \"\"cześć\"\"\"\n");
		Console.WriteLine("LocalizationReader.ReadCSV: " + csv.Count + " rows: " + string.Join(" / ", csv.Select(row => string.Join(" | ", row))));

		// In this format, [*] separates columns and [ln] separates rows.
		List<string[]> i2csv = LocalizationReader.ReadI2CSV("Key[*]English[*]Polish[ln]Start[*]Start game[*]Rozpocznij grę");
		Console.WriteLine("LocalizationReader.ReadI2CSV: " + i2csv.Count + " rows: " + string.Join(" / ", i2csv.Select(row => string.Join(" | ", row))));

		string encoded = LocalizationReader.EncodeString("line one\nline two");
		string term = "Menu\\Options/Title";
		// ValidateFullTerm rewrites the term in place through ref; the input mixes backslash and
		// slash separators.
		LocalizationReader.ValidateFullTerm(ref term);
		// The decoded text is split on \r\n, so the line count depends on the encoded newline
		// coming back as a Windows line end.
		Console.WriteLine("LocalizationReader.EncodeString: " + encoded + ", DecodeString gives back " + LocalizationReader.DecodeString(encoded).Split(new[] { "\r\n" }, StringSplitOptions.None).Length + " lines; ValidateFullTerm(Menu\\Options/Title): " + term);

		// Three cases: a [ui]-prefixed pair with a // comment, a value containing the <\n> token,
		// and a line with no '=' whose handling the output shows.
		Dictionary<string, string> asset = LocalizationReader.ReadTextAsset(new TextAsset("[ui]Start = Start game // the first button\nQuit = Leave<\\n>now\nno equal sign here\n"));
		// \r\n inside values is printed as visible text so that each pair stays on one line.
		Console.WriteLine("LocalizationReader.ReadTextAsset: " + string.Join(", ", asset.Select(p => p.Key + " -> " + p.Value.Replace("\r\n", "\\r\\n"))));

		string path = Path.Combine(Path.GetTempPath(), "i2-example.csv");
		// The file is written with \r\n line ends and deleted right after reading, before its rows
		// are printed.
		File.WriteAllText(path, "Key,English\r\nExit,Leave\r\n");
		List<string[]> fromFile = LocalizationReader.ReadCSV(LocalizationReader.ReadCSVfile(path, System.Text.Encoding.UTF8));
		File.Delete(path);
		Console.WriteLine("LocalizationReader.ReadCSVfile (Windows line ends): " + fromFile.Count + " rows: " + string.Join(" / ", fromFile.Select(row => string.Join(" | ", row))));

		LanguageData language = new LanguageData { Name = "English", Code = "en", Flags = 0 };
		// Flags = 0 gives the starting state; after SetLoaded(false) the raw Flags value is
		// printed.
		string fresh = "enabled " + language.IsEnabled() + ", loaded " + language.IsLoaded() + ", can be unloaded " + language.CanBeUnloaded();
		language.SetLoaded(false);
		string unloaded = "loaded " + language.IsLoaded() + " (flags " + language.Flags + ")";
		language.SetLoaded(true);
		// Flags 3 sets the two low bits together.
		LanguageData disabled = new LanguageData { Name = "Polish", Code = "pl", Flags = 1 | 2 };
		Console.WriteLine("LanguageData flags: new: " + fresh + "; SetLoaded(false): " + unloaded + "; SetLoaded(true): loaded " + language.IsLoaded() + "; flags 3: enabled " + disabled.IsEnabled() + ", can be unloaded " + disabled.CanBeUnloaded());

		JSONData number = new JSONData(42);
		JSONData real = new JSONData(1.5f);
		JSONData yes = new JSONData(true);
		JSONData text = new JSONData("say \"hi\"");
		// A nested array and a bool exercise indexed and typed access on parsed nodes.
		JSONNode parsed = JSON.Parse("{\"name\":\"car\",\"sizes\":[3, 4.5],\"ok\":true}");
		Console.WriteLine("SimpleJSON JSONData: " + number + " AsInt " + number.AsInt + ", " + real + " AsFloat " + real.AsFloat + ", " + yes + " AsBool " + yes.AsBool + ", " + text + "; Serialize tags " + string.Join(",", new[] { number, real, yes, text }.Select(SerializedTag)) + "; JSON.Parse: name " + parsed["name"].Value + ", sizes[1] " + parsed["sizes"][1].AsDouble + ", ok " + parsed["ok"].AsBool);

		Receiver receiver = new GameObject("Listener").AddComponent<Receiver>();
		GameObject source = new GameObject("LanguageSource");
		// Target plus MethodName is the whole callback; the empty one has neither, so HasCallback
		// and Execute can be compared.
		EventCallback callback = new EventCallback { Target = receiver, MethodName = "OnLanguageChanged" };
		EventCallback empty = new EventCallback();
		callback.Execute(source);
		empty.Execute(source);
		Console.WriteLine("EventCallback: has callback " + callback.HasCallback() + ", empty one " + empty.HasCallback() + "; Execute sent OnLanguageChanged(" + string.Join(", ", receiver.Received) + ")");

		List<int> frames = new List<int>();
		Coroutine routine = CoroutineManager.Start(CountFrames(frames));
		// The three-step routine gets five frames, so the count shows whether it stops after its
		// last step.
		UnityEngine.PlayerLoop.RunFrames(5);
		GameObject coroutiner = CoroutineManager.pInstance.gameObject;
		Console.WriteLine("CoroutineManager.Start: a routine of 3 steps ran " + frames.Count + " steps over 5 frames (" + string.Join(",", frames) + ") on hidden object \"" + coroutiner.name + "\" (" + coroutiner.hideFlags + "), same instance again " + (CoroutineManager.pInstance == CoroutineManager.pInstance) + ", started " + (routine != null));
	}

	/// <summary>
	/// Adds one number and then yields null, which in Unity waits a frame, so each step lands in a
	/// separate frame.
	/// </summary>
	private static IEnumerator CountFrames(List<int> frames)
	{
		for (int i = 1; i <= 3; i++)
		{
			frames.Add(i);
			yield return null;
		}
	}

	/// <summary>
	/// Returns the first byte that Serialize writes, so the leading bytes of the four value kinds
	/// can be compared.
	/// </summary>
	private static byte SerializedTag(JSONData data)
	{
		MemoryStream stream = new MemoryStream();
		data.Serialize(new BinaryWriter(stream));
		return stream.ToArray()[0];
	}
}
