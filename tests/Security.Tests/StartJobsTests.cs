/*
 * Drives the game end to end through its scenes. Each test gets its own data dir when the class is
 * built and deletes it in Dispose. It seeds a save, starts the game and works the UI through
 * PlayerLoop commands and text paths. GameServer picks a free loopback port when the assembly
 * loads, so the game reads that URL. Start launches the server from stubs/server only when this
 * run chose the port, and waits until it answers.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using I2.Loc;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Security.Tests.TestGame;

namespace Security.Tests
{
	// The start, the first run's nick, save and reload, the camera; through the scenes as the builders make them.
	public class StartJobsTests : IDisposable
	{
		/// <summary>
		/// xUnit builds one instance per test, so each test points the game's files and PlayerPrefs
		/// at a fresh directory before anything starts.
		/// </summary>
		private readonly string dir = NewDataDir();

		public void Dispose()
		{
			Directory.Delete(dir, true);
		}

		[Fact]
		public void Job1_StartLoadsTheSaveAndTheTopBarShowsIt()
		{
			SeedSave("Tester", 12345, 45);

			StartGame();

			Assert.Equal("Game", SceneManager.GetActiveScene().name);
			Assert.Equal("Tester", Player.Instance.nick);
			// Money shows in thousands to two places: 12345 is shown as 12.35K.
			Assert.EndsWith(" 12.35K", Text("Canvas/Top bar/Money container/Text"));
			Assert.EndsWith(" 45", Text("Canvas/Top bar/Crystals container/Text"));
			Assert.EndsWith(" 0", Text("Canvas/Top bar/Fans container/Text"));
			Assert.Equal("Forest", Text("Canvas/Top bar/City container/Text"));

			// A rest that rounds up to a whole thousand carries into the thousands.
			Player.SetMoney(1999);
			// 1999 is 1.999 thousand, which shows as 2.00K.
			Assert.EndsWith(" 2.00K", Text("Canvas/Top bar/Money container/Text"));
		}

		[Fact]
		public async System.Threading.Tasks.Task Job2_FirstRunAsksForANickRefusesABadOneAndRegistersAGoodOne()
		{
			GameServer.Start();
			StartGame();
			Assert.Equal("Register", SceneManager.GetActiveScene().name);

			// The '!' should make the submit fail with the localized error, leaving the Register
			// scene up.
			PlayerLoop.Command("type Canvas/Login/Nick input field bad!nick");
			PlayerLoop.Command("click Canvas/Login/Submit button");
			Assert.Equal(LocalizationManager.GetTextTranslation("Nick może zawierać tylko litery i cyfry."), Text("Canvas/Login/Error text"));

			// An eight-hex random suffix keeps each run's nick distinct on a server that may
			// outlive the run.
			string nick = "Tester" + Guid.NewGuid().ToString("N").Substring(0, 8);
			PlayerLoop.Command("type Canvas/Login/Nick input field " + nick);
			PlayerLoop.Command("click Canvas/Login/Submit button");
			// Registration completes over time, so this steps the game up to 100 times, 0.1 s
			// each.
			RunUntil(() => SceneManager.GetActiveScene().name == "Game" && Player.Instance != null && Player.Instance.nick == nick);

			Assert.True(ApiManager.Instance.HasToken());
			// The saved token is XOR-ciphered; decrypted, it is the bearer token the server gave.
			string token = XORCipher.Decrypt(SaveGame.GetString("authToken"));
			using HttpClient client = new HttpClient();
			client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
			// A new player starts with 10000 money.
			Assert.EndsWith(" 10.00K", Text("Canvas/Top bar/Money container/Text"));
			Assert.Equal(HttpStatusCode.OK, (await client.GetAsync(GameServer.Url + "/v1/players/" + nick + "/admin_overrides")).StatusCode);
		}

		[Fact]
		public void Job3_NickAndMoneyAreStillThereAfterARestart()
		{
			SeedSave("Tester", 12345, 45);
			StartGame();
			Player.AddMoney(1000);

			// Restart pauses so the save is written, then reloads PlayerPrefs and starts again, so
			// the values below come from the stored save: 12345 + 1000 = 13345.
			Restart();

			Assert.Equal("Tester", Player.Instance.nick);
			Assert.Equal("13345", Player.Instance.money.ToString());
			Assert.EndsWith(" 13.35K", Text("Canvas/Top bar/Money container/Text"));
		}

		[Fact]
		public void Job4_DragMovesTheCameraAndTheButtonsZoomIt()
		{
			SeedSave("Tester", 12345, 45);
			StartGame();
			Camera camera = Camera.main;
			float x = camera.transform.localPosition.x;

			PlayerLoop.Command("drag 500 500 100 0");
			// The drag shifts the camera one unit left, checked to three decimals.
			Assert.Equal(x - 1f, camera.transform.localPosition.x, 3);
			// Far to the right: the camera stops at its left limit (-7.48 on this screen), nudged back off the border.
			PlayerLoop.Command("drag 100 500 9000 0");
			Assert.InRange(camera.transform.localPosition.x, -7.49f, -7.44f);
			PlayerLoop.Command("click Canvas/Zoom/Zoom in button");
			// One zoom step changes the size by 0.5, starting from 5.
			Assert.Equal(4.5f, camera.orthographicSize);
			PlayerLoop.Command("click Canvas/Zoom/Zoom out button");
			Assert.Equal(5f, camera.orthographicSize);
		}
	}

	// The game-server stand-in (stubs/server), started once for the test run on a free port of 127.0.0.1, unless
	// SECURITY_API_URL already names a running one. The URL is chosen when the test assembly loads, before any game
	// code reads it (ApiUrls reads it once).
	internal static class GameServer
	{
		/// <summary>
		/// Null until Start launches the server, so later calls return at once.
		/// </summary>
		private static Process process;

		internal static string Url => Environment.GetEnvironmentVariable("SECURITY_API_URL");

		/// <summary>
		/// Runs as the assembly loads, before any test or game code reads the URL.
		/// </summary>
		[ModuleInitializer]
		internal static void ChooseUrl()
		{
			if (string.IsNullOrEmpty(Url))
			{
				// Port 0 lets the system pick a free port, and stopping the listener lets the
				// server bind it.
				TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
				listener.Start();
				int port = ((IPEndPoint)listener.LocalEndpoint).Port;
				listener.Stop();
				Environment.SetEnvironmentVariable("SECURITY_API_URL", "http://127.0.0.1:" + port);
				Environment.SetEnvironmentVariable("SECURITY_TEST_STARTS_SERVER", "1");
			}
		}

		internal static void Start()
		{
			if (process != null || Environment.GetEnvironmentVariable("SECURITY_TEST_STARTS_SERVER") != "1")
			{
				return;
			}
			DirectoryInfo root = new DirectoryInfo(AppContext.BaseDirectory);
			// Walks up from the output folder to the one holding Security.csproj.
			while (!File.Exists(Path.Combine(root.FullName, "Security.csproj")))
			{
				root = root.Parent;
			}
			string server = Directory.GetFiles(Path.Combine(root.FullName, "stubs", "server", "bin"), "Server.dll", SearchOption.AllDirectories)
				.OrderByDescending(File.GetLastWriteTimeUtc).First();
			process = Process.Start(new ProcessStartInfo("dotnet", "\"" + server + "\" --urls " + Url) { UseShellExecute = false, RedirectStandardOutput = true });
			// Output is drained so the child never blocks on a full pipe.
			process.OutputDataReceived += (sender, e) => { };
			process.BeginOutputReadLine();
			AppDomain.CurrentDomain.ProcessExit += (sender, e) => process.Kill();
			using HttpClient client = new HttpClient();
			// Polls up to 100 times, 200 ms apart, about 20 seconds. A refused connection surfaces
			// from Result as an AggregateException and is retried.
			for (int i = 0; i < 100; i++)
			{
				try
				{
					if (client.GetAsync(Url + "/v1/time").Result.IsSuccessStatusCode)
					{
						return;
					}
				}
				catch (AggregateException)
				{
				}
				System.Threading.Thread.Sleep(200);
			}
			throw new InvalidOperationException("the server stand-in did not start at " + Url);
		}
	}
}
