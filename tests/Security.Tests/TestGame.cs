using System;
using System.IO;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Security.Tests
{
	// What the game tests share: a data dir of their own, a save as SaveGame writes it, the start as the program makes
	// it, and waiting for what the game does on its own clock. Used with `using static Security.Tests.TestGame;`.
	public static class TestGame
	{
		// A new data dir for the game's files and PlayerPrefs; the test deletes it when done.
		public static string NewDataDir()
		{
			string dir = Path.Combine(Path.GetTempPath(), "security-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			Environment.SetEnvironmentVariable("SECURITY_DATA_DIR", dir);
			Environment.SetEnvironmentVariable("SECURITY_PLAYERPREFS", Path.Combine(dir, "playerprefs.json"));
			PlayerPrefs.Reload();
			return dir;
		}

		// A save as SaveGame writes it: nick, money, crystals and a token as the server would give one (a new one when
		// empty, none when null).
		public static void SeedSave(string nick, ulong money, long crystals, string token = "")
		{
			Save("nick", nick);
			Save("money", money.ToString());
			Save("crystals", crystals.ToString());
			if (token != null)
			{
				Save("authToken", XORCipher.Encrypt(token == "" ? Guid.NewGuid().ToString("N") : token));
			}
		}

		// A value as SaveGame keeps it: JSON text, XOR-ciphered; timePlayed and savedAt are given as JSON already.
		public static void Save(string key, string value)
		{
			PlayerPrefs.SetString("savegame " + key, XORCipher.Encrypt(key == "timePlayed" || key == "savedAt" ? value : JsonConvert.SerializeObject(value)));
			PlayerPrefs.Save();
		}

		// Scene 0, then the splash time (run faster) until the Register scene or the Game scene with its factory is up.
		public static void StartGame()
		{
			float timeScale = Time.timeScale;
			Time.timeScale = 10f;
			SceneManager.LoadScene(0);
			PlayerLoop.Frame();
			RunUntil(() => SceneManager.GetActiveScene().name == "Register" || SceneManager.GetActiveScene().name == "Game"
				&& Player.Instance != null && ProductionController.Instance != null && ProductionController.Instance.stands.Count == 5);
			Time.timeScale = timeScale;
			PlayerLoop.RunFor(0.5f);
		}

		// The game is left (its save is written) and started again, as if after the time given.
		public static void Restart(TimeSpan away = default)
		{
			PlayerLoop.Command("pause");
			if (away != default)
			{
				string savedAt = XORCipher.Decrypt(PlayerPrefs.GetString("savegame savedAt"));
				Save("savedAt", JsonConvert.SerializeObject(JsonConvert.DeserializeObject<DateTime>(savedAt) - away));
			}
			PlayerPrefs.Reload();
			StartGame();
		}

		public static void RunUntil(Func<bool> done, int tenths = 100, float step = 0.1f)
		{
			for (int i = 0; i < tenths && !done(); i++)
			{
				PlayerLoop.RunFor(step);
			}
			Assert.True(done());
		}

		public static bool Active(string path)
		{
			return PlayerLoop.ResolvePath(path).activeInHierarchy;
		}

		public static string Text(string path, bool legacy = false)
		{
			GameObject go = PlayerLoop.ResolvePath(path);
			Assert.NotNull(go);
			return legacy ? go.GetComponent<UnityEngine.UI.Text>().text : go.GetComponent<TextMeshProUGUI>().text;
		}
	}
}
