/*
 * Covers the shop, ads, the great offer, settings, cloud saves, the game server and the testing
 * panel through the Game scene. Helpers seed a save with 12345 money and 45 crystals, register
 * fresh players over HTTP, and read or change server records. Jobs that need the server start
 * GameServer, register a unique nick and seed its token before StartGame; the others run without a
 * server account. Store buttons fail unpaid, so success paths call the game's purchase handlers
 * directly. Reflection sets SaveGame's private play time and finds the cloud client's folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using I2.Loc;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Security.Tests.TestGame;
using Notices = Assets.SimpleAndroidNotifications.NotificationManager;

namespace Security.Tests
{
	// The shop, ads and billing, settings, the server and the rest, played through the Game scene as its
	// builder makes it; then the rules they rest on. Purchases succeed only here, by calling the game's own handlers.
	public class ShopAndServicesTests : IDisposable
	{
		/// <summary>
		/// Scene-path prefixes of the shop and settings panels.
		/// </summary>
		private const string Shop = "Canvas/Buying crystals/Panel container(Clone)/";
		private const string SettingsPanelPath = "Canvas/Settings/Panel container(Clone)/";

		private readonly string dir = NewDataDir();

		public ShopAndServicesTests()
		{
			// The environment variable is cleared at construction and again at disposal, so each
			// test starts without it.
			Environment.SetEnvironmentVariable("SECURITY_OFFLINE", null);
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("SECURITY_OFFLINE", null);
			Directory.Delete(dir, true);
		}

		// ---- the jobs

		[Fact]
		public void Job31_ShopOpensAPurchaseFailsUnpaidAndAnAdGivesFreeCrystals()
		{
			Seed();
			StartGame();

			Click("Canvas/Top bar/Crystals container/Buy button image");
			// The 2000 offer's label groups thousands with a space and ends with the crystal
			// sprite tag.
			Assert.Equal("2 000" + Sprites.crystalsSprite, Text(Shop + "Offers container/2000 crystals/Amount of crystals"));
			// An unpaid purchase shows the translated failure message within 0.3 s and leaves the
			// 45 crystals untouched.
			Click(Shop + "Offers container/2000 crystals/Buy");
			PlayerLoop.RunFor(0.3f);
			Assert.Equal(LocalizationManager.GetTextTranslation("Nie udało się zakupić kryształów"), Object(Shop + "Error message").GetComponent<Text>().text);
			Assert.Equal(45, Player.Instance.crystals);

			Click("Canvas/Buying crystals/Large(Clone)/Close button");
			// After the shop closes, an ad from the free-crystals button gives 25 crystals (45 to
			// 70) and counts one watched ad.
			Click("Canvas/Free crystals button");
			PlayerLoop.RunFor(0.2f);
			Assert.Equal(70, Player.Instance.crystals);
			Assert.Equal(1, Player.Instance.buyingCrystalsData.adWasWatched);
		}

		[Fact]
		public void Job32_GreatOfferAndAllBoxesAreOfferedAndTheirPurchaseIsUnpaid()
		{
			Seed();
			StartGame();
			// Six hours of play is past the five-hour threshold, so the great-offer button
			// appears.
			PlayedFor(TimeSpan.FromHours(6));
			RunUntil(() => Active("Canvas/Great offer/Great offer button"));

			Click("Canvas/Great offer/Great offer button");
			// The panel shows an old price of 20 and 9 boxes, and Buy without payment leaves
			// crystals at 45.
			Assert.Equal("20", Text("Canvas/Great offer panel/Panel container(Clone)/Old price"));
			Assert.Equal("9", Text("Canvas/Great offer panel/Panel container(Clone)/Boxes/Amount"));
			Click("Canvas/Great offer panel/Panel container(Clone)/Buy");
			Assert.Equal(45, Player.Instance.crystals);

			PanelManager.Instance.TryToClosePanel(Panel.GreatOffer);
			// With two boxes owned, the buy-all button leaves the state at Two.
			Player.Instance.rawMaterialsData.rawMaterialBoxes = RawMaterialBoxes.Two;
			RawMaterials.Instance.ShowPanel(false);
			PlayerLoop.Frame();
			Click("Canvas/Raw materials/Panel container(Clone)/Buy all boxes button");
			Assert.Equal(RawMaterialBoxes.Two, RawMaterials.Instance.GetState());
		}

		[Fact]
		public void Job33_AnAdButtonIsEnabledWhileAnAdIsLoadedAndDisabledWhileItPlays()
		{
			Seed();
			StartGame();
			Click("Canvas/Top bar/Crystals container/Buy button image");
			Button ad = Object(Shop + "Ad offer/Buy").GetComponent<Button>();
			Assert.True(ad.interactable);

			// The button is disabled while the ad plays and enabled again afterwards.
			ad.onClick.Invoke();
			Assert.False(ad.interactable);
			RunUntil(() => ad.interactable);
		}

		[Fact]
		public void Job34_TheRedeemCodeGateStaysClosed()
		{
			Seed();
			StartGame();
			Click("Canvas/Top bar/Crystals container/Buy button image");
			Click("Canvas/Settings button");

			// No reward can be collected, and the redeem-code entry is hidden in both the shop and
			// the settings.
			Assert.False(RedeemCode.Instance.CanRewardBeCollected());
			Assert.False(Object(Shop + "Redeem code").activeSelf);
			Assert.False(Object(SettingsPanelPath + "Redeem code").activeInHierarchy);
		}

		[Fact]
		public void Job35_SettingsChangeTheLanguageAndTurnTheSoundOff()
		{
			Seed();
			StartGame();
			Click("Canvas/Settings button");

			// Choosing Polish changes the current language and the panel title at once and marks
			// the choice; English is selected again afterwards.
			Click(SettingsPanelPath + "Languages/Polish");
			Assert.Equal("Polish", LocalizationManager.CurrentLanguage);
			Assert.Equal("Opcje", Text("Canvas/Settings/Large(Clone)/Title"));
			Assert.True(Object(SettingsPanelPath + "Languages/Polish/Selected").activeInHierarchy);
			Click(SettingsPanelPath + "Languages/English");

			// The sound toggle writes to both Settings' data and the player's saved settings.
			Click(SettingsPanelPath + "Sound");
			Assert.False(Settings.Instance.data.isSoundOn);
			Assert.False(Player.Instance.settingsData.isSoundOn);
		}

		[Fact]
		public void Job36_AReportedProblemReachesTheServerAndTheThanksShow()
		{
			GameServer.Start();
			(string nick, string token) = Register();
			// Seeding with the registered nick and token lets the game reach the server as that
			// player.
			Seed(nick, token);
			StartGame();
			Click("Canvas/Settings button");
			Click(SettingsPanelPath + "Report problem");

			// The type command fills the input field with the rest of the line.
			PlayerLoop.Command("type Canvas/Report problem/Report problem(Clone)/Description InputField The stand does not work");
			Click("Canvas/Report problem/Report problem(Clone)/Report problem");
			// The result panel opens once the server answers, with the thanks shown and the error
			// hidden.
			RunUntil(() => PanelManager.Instance.IsPanelVisible(Panel.ReportProblemResult));

			Assert.True(Object("Canvas/Report problem result/Report problem result(Clone)/Thank you information").activeSelf);
			Assert.False(Object("Canvas/Report problem result/Report problem result(Clone)/Something went wrong information").activeSelf);
		}

		[Fact]
		public void Job37_TheGameSavedInTheCloudIsLoadedBack()
		{
			Seed();
			StartGame();
			// The finally block deletes the cloud save file even when an assertion fails, so no
			// other test loads it.
			try
			{
				Click("Canvas/Settings button");
				Click(SettingsPanelPath + "Save game");
				RunUntil(() => PanelManager.Instance.IsPanelVisible(Panel.SaveGameCloudInformation));
				Assert.Equal(LocalizationManager.GetTextTranslation("Gra została zapisana."), Text("Canvas/Settings/Save game cloud information(Clone)/Information"));
				Click("Canvas/Settings/Save game cloud information(Clone)/OK button");
				// Crystals drop to 1 before the relaunch, so 45 afterwards can only come from the
				// cloud save.
				Player.SetCrystals(1);
				StartGame();

				Click("Canvas/Settings button");
				Click(SettingsPanelPath + "Load game");
				Click("Canvas/Settings/Load Save from cloud question(Clone)/Yes");
				PlayerLoop.RunFor(0.5f);

				Assert.Equal(45, Player.Instance.crystals);
			}
			finally
			{
				object client = GooglePlayGames.PlayGamesPlatform.Instance.SavedGame;
				// The cloud client's save folder is a private field, read by reflection.
				string folder = (string)client.GetType().GetField("folder", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(client);
				File.Delete(Path.Combine(folder, "savegame.dat"));
			}
		}

		[Fact]
		public void Job38_TheRefundTheServerClockAndCheatingDetectionReachTheServer()
		{
			GameServer.Start();
			(string nick, string token) = Register();
			DateTime tomorrow = DateTime.UtcNow.AddDays(1);
			// A saved cheating record with two detections and a start date a day ahead is written
			// before launch.
			Save("detectionOfCheating", JsonConvert.SerializeObject(new DetectionOfCheatingData { cheatingWasDetected = 2, datesWhenGameStartedOrResumed = { tomorrow } }));
			Seed(nick, token);
			// The server is told to apply money 50000, crystals 100 and building level 3 to this
			// player.
			Put("/v1/players/" + nick + "/admin_overrides", "{\"money\":50000,\"crystals\":100,\"highest_building_lvl\":3}");
			StartGame();

			// 62345 on the server is the seeded 12345 plus 50000. Crystals become 45 + 100 = 145,
			// and every stand is at level 3.
			RunUntil(() => ServerPlayer(nick)["is_cheater"] != null && (long?)ServerPlayer(nick)["money"] == 62345);
			Assert.True((bool)ServerPlayer(nick)["is_cheater"]);
			Assert.Equal(145, Player.Instance.crystals);
			Assert.All(ProductionController.Instance.stands, stand => Assert.Equal(3, stand.level));
			Assert.NotNull(ApiManager.Instance.serverDateTime);
			// The server clock was received, and the player's offset from it is within two
			// minutes.
			Assert.InRange(Player.serverTimeOffsetInSeconds, -120, 120);
		}

		[Fact]
		public void Job39_NoInternetProblemPanelsAndComingBackOnline()
		{
			Seed();
			// Offline is set before StartGame, so the game starts with no connection.
			PlayerLoop.Command("offline");
			StartGame();
			Assert.False(NoInternetConnection.Instance.isOnline);
			// While offline, the shop button opens the no-internet panel instead of the shop.
			Click("Canvas/Top bar/Crystals container/Buy button image");
			Assert.True(PanelManager.Instance.IsPanelVisible(Panel.NoInternetConnection));
			Assert.False(PanelManager.Instance.IsPanelVisible(Panel.BuyingCrystals));

			PlayerLoop.Command("online");
			// Back online the state flips on its own; after the panel closes, the same click opens
			// the shop.
			RunUntil(() => NoInternetConnection.Instance.isOnline);
			Click("Canvas/No internet connection/No internet connection(Clone)/Close");
			Click("Canvas/Top bar/Crystals container/Buy button image");
			Assert.True(PanelManager.Instance.IsPanelVisible(Panel.BuyingCrystals));

			// With the wrong-date flag on, the server-problem panel shows the date message term,
			// and closing it clears the flag.
			ProblemWithServer.showWrongDateInformation = true;
			ProblemWithServer.Instance.TryToShowPanel();
			Assert.Equal("Wystąpił problem z serwerem. Sprawdź czy data na Twoim urządzeniu jest prawidłowa.", Object("Canvas/Problem with server/Problem with server(Clone)/Information").GetComponent<I2.Loc.Localize>().Term);
			Click("Canvas/Problem with server/Problem with server(Clone)/Close");
			Assert.False(ProblemWithServer.showWrongDateInformation);
		}

		[Fact]
		public void Job39_AnAccountTheServerRefusesShowsTheProblemWithAccountPanel()
		{
			GameServer.Start();
			// A blank nick with no token is refused by the server, and the game then shows the
			// account panel asking for a nick.
			Seed(" ", null);
			StartGame();

			RunUntil(() => PanelManager.Instance.IsPanelVisible(Panel.ProblemWithAccount));
			Assert.NotNull(PlayerLoop.ResolvePath("Canvas/No internet connection/Problem with account(Clone)/Nick input field"));
		}

		[Fact]
		public void Job39_AFirstRunWithoutInternetSaysSoAndRegistersOnceOnline()
		{
			GameServer.Start();
			PlayerLoop.Command("offline");
			// Scene 0 is loaded directly with no seeded save, which leads to the Register scene.
			SceneManager.LoadScene(0);
			PlayerLoop.Frame();
			RunUntil(() => SceneManager.GetActiveScene().name == "Register");
			// A unique nick: "T" plus 10 hex digits of a new GUID.
			PlayerLoop.Command("type Canvas/Login/Nick input field T" + Guid.NewGuid().ToString("N").Substring(0, 10));
			PlayerLoop.Command("click Canvas/Login/Submit button");
			// The submit button is enabled again after the failed attempt, and the error text asks
			// the player to check the connection.
			RunUntil(() => Object("Canvas/Login/Submit button").GetComponent<Button>().interactable);
			Assert.Equal(LocalizationManager.GetTextTranslation("Sprawdź czy jesteś połączony z internetem."), Text("Canvas/Login/Error text"));

			PlayerLoop.Command("online");
			// The same nick, submitted once online, registers and opens the Game scene.
			PlayerLoop.Command("click Canvas/Login/Submit button");
			RunUntil(() => SceneManager.GetActiveScene().name == "Game");
		}

		[Fact]
		public void Job40_TheQuitQuestionAndNotificationsScheduledOnPause()
		{
			Seed();
			StartGame();
			// Escape raises the leaving question, and No closes it.
			PlayerLoop.Command("key Escape");
			Assert.True(PanelManager.Instance.IsPanelVisible(Panel.LeavingGame));
			Click("Canvas/Leaving game/Leaving game panel(Clone)/No");
			Assert.False(PanelManager.Instance.IsPanelVisible(Panel.LeavingGame));

			// Pausing schedules three notifications, and resuming removes all of them.
			PlayerLoop.Command("pause");
			Assert.Equal(3, Notices.Scheduled.Count);
			PlayerLoop.Command("resume");
			Assert.Empty(Notices.Scheduled);
		}

		[Fact]
		public void Job41_TheSideMenusAndTheTopBarOpenTheirPanels()
		{
			Seed();
			StartGame();
			// The tutorial is skipped first, since Job42 shows it disables menu buttons.
			Click("Canvas/Tutorial/Skip button");

			Click("Canvas/Menu/Left menu/Raw materials button");
			Assert.True(PanelManager.Instance.IsPanelVisible(Panel.RawMaterials));
			Click("Canvas/Top bar/Crystals container/Buy button image");
			Assert.True(PanelManager.Instance.IsPanelVisible(Panel.BuyingCrystals));

			// The left menu has a hidden and a visible toggle button; whichever applies is
			// clicked, and after 0.3 s the hidden button's state has flipped.
			bool hidden = Object("Canvas/Menu/Left menu hidden button").activeSelf;
			Click(hidden ? "Canvas/Menu/Left menu hidden button" : "Canvas/Menu/Left menu visible button");
			PlayerLoop.RunFor(0.3f);
			Assert.Equal(!hidden, Object("Canvas/Menu/Left menu hidden button").activeSelf);
		}

		[Fact]
		public void Job42_TheTutorialsFirstStepShowsAndSkippingHidesIt()
		{
			Seed();
			StartGame();
			// The tutorial's first step puts one animation under World and disables the production
			// button. Skipping removes the animation, enables the button, records the skip and
			// hides the skip button.
			Assert.Equal(1, Object("World/Tutorial animations").transform.childCount);
			Assert.False(Object("Canvas/Menu/Left menu/Production button").GetComponent<Button>().interactable);

			Click("Canvas/Tutorial/Skip button");
			PlayerLoop.Frame();

			Assert.Equal(0, Object("World/Tutorial animations").transform.childCount);
			Assert.True(Object("Canvas/Menu/Left menu/Production button").GetComponent<Button>().interactable);
			Assert.True(Player.Instance.tutorialData.skip);
			Assert.False(Object("Canvas/Tutorial/Skip button").activeSelf);
		}

		[Fact]
		public void Job43_TheTestingPanelsButtonsAndTheFpsDisplay()
		{
			Seed();
			StartGame();
			Click("Canvas/Testing/Testing button");
			// Shorter time sets its flag, Add day moves the player's clock by exactly 24 hours,
			// and Remove auth token clears the stored token.
			Click("Canvas/Testing/Container/Shorter time");
			Assert.True(Testing.Instance.shorterTime);
			DateTime day = Player.Instance.dateTime;
			Click("Canvas/Testing/Container/Add day");
			Assert.Equal(day.AddHours(24), Player.Instance.dateTime);
			Click("Canvas/Testing/Container/Remove auth token(Clone)");
			Assert.Null(SaveGame.GetString("authToken", null));
			PlayerLoop.RunFor(0.5f);
			// After half a second both FPS readouts hold values.
			Assert.EndsWith(" fps", Object("Canvas/Testing/Container/FPS display").GetComponent<Text>().text);
			Assert.True(int.Parse(Object("Canvas/Testing/FPS").GetComponent<Text>().text) > 0);

			Click("Canvas/Testing/Container/Add company points");
			// Add company points gives 100, and Unlock all cars sets prestige to 10.
			Assert.Equal(100, Testing.Instance.companyPoints);
			Click("Canvas/Testing/Container/Unlock all cars(Clone)");
			Assert.Equal(10, Player.Instance.prestige);
			// Typing into the time-scale field sets Time.timeScale; it is set back to 1 right
			// away.
			PlayerLoop.Command("type Canvas/Testing/Container/Time scale 2");
			Assert.Equal(2f, Time.timeScale);
			PlayerLoop.Command("type Canvas/Testing/Container/Time scale 1");
			Click("Canvas/Testing/Container/Toggle API");
			PlayerLoop.RunFor(0.5f);
			Assert.Equal("stage", Object("Canvas/Testing/Container/API").GetComponent<Text>().text);
			// Toggle API switches to stage, and Powerups turns on testing mode. Both are static
			// flags, reset by hand so they do not outlive this test.
			ApiManager.stage = false;
			Click("Canvas/Testing/Testing button");
			Click("Canvas/Testing/Container/Powerups");
			Assert.True(PowerupsController.isTestingMode);
			PowerupsController.isTestingMode = false;
			PlayerLoop.RunFor(0.5f);
			Click("Canvas/Testing/Testing button");

			// Hide show buttons hides the panel's buttons, Add day among them.
			Click("Canvas/Testing/Container/Hide show buttons");
			Assert.False(Object("Canvas/Testing/Container/Add day").activeSelf);
		}

		[Fact]
		public void Job44_ApiManagerCallsReachTheServerAndHandTheirAnswersToTheCallbacks()
		{
			GameServer.Start();
			(string nick, string token) = Register();
			Seed(nick, token);
			StartGame();
			ApiManager api = ApiManager.Instance;
			// "Co" plus the unique nick gives a company name no other test uses.
			string company = "Co" + nick;
			var results = new Dictionary<string, object>();

			api.RegisterCompany(company, () => results["company"] = true, null, null);
			RunUntil(() => results.ContainsKey("company"));
			// The player's company field is set by hand after registration, before the calls that
			// pass no company name.
			Player.Instance.company = company;
			api.SavePlayersCountryCode("PL", () => results["country"] = true, null, null);
			api.SaveCompanyChatMessage("hash", () => results["chat"] = true, null, null);
			api.AddVote(company, () => results["vote"] = true, null, null);
			api.SetMiniGameResult(42, () => results["mini game"] = true, null, null);
			// The company registration and these four writes make five results.
			RunUntil(() => results.Count == 5);

			api.GetCompanyDetails(company, json => results["details"] = json, null, null);
			api.GetCompanyMembers(json => results["members"] = json, null, null);
			api.GetListOfCompanies(company, false, json => results["list"] = json, null, null);
			api.GetNumberOfChatMessages(json => results["messages"] = json);
			api.GetVotingResults(json => results["votes"] = json);
			api.GetMiniGameResults(false, json => results["scores"] = json, null, null);
			api.GetCountries(json => results["countries"] = json, null, null);
			api.GetArray(ApiUrls.GetFansBattleResults(), json => results["fans battle"] = json);
			api.GetPlayersCompany(nick, json => results["player"] = json);
			// The nine reads bring the count to 14. Their JSON shows the nick as owner and only
			// member, a single listed company, one chat message, one vote, the score 42, and PL
			// among the countries and fans-battle results.
			RunUntil(() => results.Count == 14);

			Assert.Equal(nick, (string)((JObject)results["details"])["owner"]);
			Assert.Equal(nick, (string)((JObject)results["members"])["members"][0]["nick"]);
			Assert.Single((JArray)results["list"]);
			Assert.Equal(1, (int)((JObject)results["messages"])["count"]);
			Assert.Equal(1, (int)((JObject)results["votes"])["total"]);
			Assert.Equal(42, (int)((JObject)results["scores"])["results"][0]["score"]);
			Assert.Contains(((JArray)results["countries"]), c => (string)c["country_code"] == "PL");
			Assert.Contains(((JArray)results["fans battle"]), c => (string)c["country_code"] == "PL");
			Assert.Equal(company, (string)((JObject)results["player"])["company_name"]);
		}

		// ---- the rules

		// The six offers in the order of their prices; a purchase that succeeds (only here) gives its offer's crystals.
		[Fact]
		public void ShopOffersAndASucceededPurchaseGivesItsCrystals()
		{
			Seed();
			StartGame();
			Click("Canvas/Top bar/Crystals container/Buy button image");
			// Product ids are read in the container's child order, cheapest first.
			string[] offers = Object(Shop + "Offers container").GetComponentsInChildren<IAPButton>().Select(b => b.productId).ToArray();
			Assert.Equal(new[] { "250crystals", "850crystals", "2000crystals", "5000crystals", "12000crystals", "35000crystals" }, offers);

			// OnPurchaseSucceed with the 5000 product adds 5000 crystals (45 to 5045).
			BuyingCrystalsPanel.Instance.OnPurchaseSucceed(new Product(new ProductDefinition("5000crystals")));
			Assert.Equal(5045, Player.Instance.crystals);
		}

		// The great offer shows after five hours of play (not five minutes), lasts two hours once shown; when bought
		// (only here) it gives its crystals, every box and the bonus, and its button goes.
		[Fact]
		public void GreatOfferShowsAfterFiveHoursOfPlayForTwoHoursAndGivesEverything()
		{
			Seed();
			StartGame();
			GameObject button = GreatOffer.Instance.transform.Find("Great offer button").gameObject;
			// One hour of play plus a second of running leaves the button hidden; at five hours it
			// shows and is recorded as shown.
			PlayedFor(TimeSpan.FromHours(1));
			PlayerLoop.RunFor(1.1f);
			Assert.False(button.activeSelf);

			PlayedFor(TimeSpan.FromHours(5));
			RunUntil(() => button.activeSelf);
			Assert.True(button.activeSelf);
			Assert.True(Player.Instance.greatOfferData.offerWasShownBefore);

			// Buying gives 12000 crystals (45 to 12045) and every raw-material box, and removes
			// the button.
			GreatOffer.Instance.Buy(new Product(new ProductDefinition("great_offer")));
			Assert.Equal(12045, Player.Instance.crystals);
			Assert.True(RawMaterials.Instance.AllBoxesWereBought());
			Assert.False(button.activeSelf);
		}

		[Fact]
		public void GreatOfferEndsTwoHoursAfterItWasShown()
		{
			Seed();
			StartGame();
			GreatOfferData data = Player.Instance.greatOfferData;
			data.offerWasShownBefore = true;
			// 1.9 hours after the offer became available it still shows; at 2.1 hours it is
			// hidden.
			data.offerWasAvailable = Player.DateTimeUtcNow().AddHours(-1.9);
			PlayedFor(TimeSpan.FromHours(6));
			RunUntil(() => Active("Canvas/Great offer/Great offer button"));
			data.offerWasAvailable = Player.DateTimeUtcNow().AddHours(-2.1);
			RunUntil(() => !Active("Canvas/Great offer/Great offer button"));
		}

		// The third ad starts a two-hour wait.
		[Fact]
		public void FreeCrystalsWaitTwoHoursAfterTheThirdAd()
		{
			Seed();
			StartGame();
			BuyingCrystalsData data = Player.Instance.buyingCrystalsData;
			// Three ads at 25 each take 45 to 120, start a wait of about 120 minutes and disable
			// the button.
			for (int i = 0; i < 3; i++)
			{
				Click("Canvas/Free crystals button");
				PlayerLoop.RunFor(0.2f);
			}
			Assert.InRange((data.canReceiveFreeCrystals - Player.DateTimeUtcNow()).TotalMinutes, 119, 120);
			Assert.False(Object("Canvas/Free crystals button").GetComponent<Button>().interactable);
			Assert.Equal(120, Player.Instance.crystals);

			// Once the wait is over, one more ad (the shop's offer) starts a new count of three, not another wait.
			data.canReceiveFreeCrystals = Player.DateTimeUtcNow();
			Click("Canvas/Top bar/Crystals container/Buy button image");
			Click(Shop + "Ad offer/Buy");
			PlayerLoop.RunFor(0.2f);
			// The shop's ad gives 25 more (145), and free crystals remain available.
			Assert.Equal(145, Player.Instance.crystals);
			Assert.True(BuyingCrystalsPanel.Instance.CanReceiveFreeCrystals());
		}

		// Answers go to their callbacks: a success to the success callback with its JSON, a refusal to the server-error
		// callback (with the server's message where it takes one).
		[Fact]
		public void ApiManagerHandsSuccessesAndRefusalsToTheirCallbacks()
		{
			GameServer.Start();
			(string nick, string token) = Register();
			Seed(nick, token);
			StartGame();
			var results = new Dictionary<string, object>();

			// An unknown company goes to the third callback, and registering a taken nick passes
			// the server's message to the string callback.
			ApiManager.Instance.GetCompanyDetails("nobody" + nick, json => results["details"] = json, () => results["details"] = "error", () => results["details"] = "refused");
			ApiManager.Instance.Register(nick, false, json => results["register"] = json, () => results["register"] = "error", message => results["register"] = message);
			ApiManager.Instance.GetTime(json => results["time"] = json);
			RunUntil(() => results.Count == 3);

			Assert.Equal("refused", results["details"]);
			Assert.Contains(ApiManager.NICK_OR_COMPANY_EXISTS_ERROR, (string)results["register"]);
			// GetTime's answer carries a datetime field.
			Assert.NotNull(((JObject)results["time"])["datetime"]);
		}

		// ---- helpers

		// A registered player on the server stand-in: its nick and token.
		private static (string nick, string token) Register()
		{
			// A unique nick is registered with migration 0, and the token is read from auth_token.
			string nick = "T" + Guid.NewGuid().ToString("N").Substring(0, 10);
			using HttpClient client = new HttpClient();
			// The test blocks on Result, since the test methods are synchronous.
			string body = client.PostAsync(GameServer.Url + "/v1/register", new StringContent("{\"nick\":\"" + nick + "\",\"migration\":0}", Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result;
			return (nick, (string)JObject.Parse(body)["auth_token"]);
		}

		private static void Seed()
		{
			// 12345 money and 45 crystals are the figures the shop assertions add to.
			SeedSave("Tester", 12345, 45);
		}

		private static void Seed(string nick, string token)
		{
			SeedSave(nick, 12345, 45, token);
		}

		private static void PlayedFor(TimeSpan time)
		{
			// The private field initialTimePlayed on the SaveGame singleton is overwritten, so the
			// game counts that much play time.
			FieldInfo played = typeof(SaveGame).GetField("initialTimePlayed", BindingFlags.Instance | BindingFlags.NonPublic);
			played.SetValue(SaveGame.Instance, time);
		}

		private static JObject ServerPlayer(string nick)
		{
			return Get("/v1/players/" + nick);
		}

		private static JObject Get(string path)
		{
			using HttpClient client = new HttpClient();
			return JObject.Parse(client.GetStringAsync(GameServer.Url + path).Result);
		}

		private static void Put(string path, string json)
		{
			using HttpClient client = new HttpClient();
			// EnsureSuccessStatusCode fails the test at once if the server refuses the override.
			client.PutAsync(GameServer.Url + path, new StringContent(json)).Result.EnsureSuccessStatusCode();
		}

		private static void Click(string path)
		{
			// Checking that the path resolves first makes a missing object fail at this step.
			Assert.NotNull(PlayerLoop.ResolvePath(path));
			PlayerLoop.Command("click " + path);
		}

		private static GameObject Object(string path)
		{
			// Like Click, this fails the test at once when the path finds nothing.
			GameObject go = PlayerLoop.ResolvePath(path);
			Assert.NotNull(go);
			return go;
		}
	}
}
