using System;
using System.IO;
using System.Linq;
using System.Reflection;
using I2.Loc;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Security.Tests.TestGame;

namespace Security.Tests
{
	// Powerups, the express line, free crystals and the offers of new games, offline income, prestige and
	// bankruptcy; through the Game scene as its builder makes it, from a save as SaveGame writes it.
	public class PowerupsAndPrestigeTests : IDisposable
	{
		private readonly string dir = NewDataDir();

		public PowerupsAndPrestigeTests()
		{
			SeedSave("Tester", 100000, 45);
		}

		public void Dispose()
		{
			Time.timeScale = 1f;
			OfflineIncomeManager.timeScale = 1;
			PowerupsController.isTestingMode = false;
			PowerupBonuses.kiteBonusIsActive = PowerupBonuses.roeBonusIsActive = false;
			KitePowerup.cheaperBuildingsUpgradePowerupIsOn = KitePowerup.cheaperRawMaterialsPowerupIsOn = KitePowerup.higherTapPowerPowerupIsOn = false;
			RoePowerup.fasterCarsProductionPowerupIsOn = RoePowerup.fasterCarsSellingPowerupIsOn = RoePowerup.moreExpensiveCarsPowerupIsOn = false;
			Directory.Delete(dir, true);
		}

		// A kite offers its bonus doubled for an ad, the bonus shows its information and runs out; a plane pays.
		[Fact]
		public void Job25_PowerupsAppearPayAndTheirBonusesRunOut()
		{
			PowerupsController.isTestingMode = true;
			StartGame();
			Time.timeScale = 10f;
			KitePowerup kite = WaitForPowerup<KitePowerup>();
			Time.timeScale = 1f;

			Tap(kite);
			Assert.True(PanelManager.Instance.IsPanelVisible(Panel.DoublePowerup));
			Assert.Equal(kite.duration * 2 + "s " + Sprites.advertisementSprite, Text("Canvas/Double powerup/Double powerup(Clone)/Double button/Text"));
			PlayerLoop.Command("click Canvas/Double powerup/Double powerup(Clone)/Double button");
			Assert.False(PanelManager.Instance.IsPanelVisible(Panel.DoublePowerup));
			Assert.True(PowerupBonuses.kiteBonusIsActive);
			Assert.InRange(TimeSpan.ParseExact(Text("Canvas/Powerup bonuses/Panels/Kite panel/Time left", true), @"m\:ss", null).TotalSeconds, kite.duration * 2 - 1, kite.duration * 2);
			PlayerLoop.Command("click Canvas/Powerup bonuses/Panels/Kite panel");
			Assert.Equal(LocalizationManager.GetTextTranslation(kite.bonusDescription), Text("Canvas/Powerup bonuses/Panels/Powerup info(Clone)/Bonus"));

			Time.timeScale = 10f;
			PlanePowerup plane = WaitForPowerup<PlanePowerup>();
			Time.timeScale = 1f;
			Big_Integer money = Player.Instance.money;
			Tap(plane);
			Assert.True(Player.Instance.money > money);

			Time.timeScale = 300f;
			RunUntil(() => !PowerupBonuses.kiteBonusIsActive, 100);
			Assert.False(KitePowerup.cheaperBuildingsUpgradePowerupIsOn || KitePowerup.cheaperRawMaterialsPowerupIsOn || KitePowerup.higherTapPowerPowerupIsOn);
			Assert.False(Active("Canvas/Powerup bonuses/Panels/Kite panel"));
		}

		// The express line's ad doubles the factory's speed for five minutes.
		[Fact]
		public void Job26_ExpressLineDoublesTheSpeedForAnAd()
		{
			Save("timePlayed", JsonConvert.SerializeObject(TimeSpan.FromMinutes(3)));
			StartGame();

			PlayerLoop.Command("click Canvas/Express line/Express line button");
			PlayerLoop.Command("click Canvas/Express line panel/Panel container(Clone)/Watch ad");

			Assert.Equal(2, OfflineIncomeManager.timeScale);
			Assert.True(Active("Canvas/Express line/Counter"));
			Assert.False(Active("Canvas/Express line/Express line button"));
			Time.timeScale = 1000f;
			for (int i = 0; i < 100000 && OfflineIncomeManager.timeScale != 1; i++)
			{
				PlayerLoop.Frame();
			}
			Assert.True(Active("Canvas/Express line/Express line button"));
		}

		// The free crystals box opens when its time is up and gives 5 crystals; an offer of a new game whose day
		// has come shows two minutes later and gives 50 crystals once.
		[Fact]
		public void Job27_FreeCrystalsBoxAndNewGameOfferGiveCrystals()
		{
			PlayerPrefs.SetString("new game offer 1showDateTime", DateTime.Now.AddDays(-1).ToBinary().ToString());
			StartGame();
			FreeCrystalsBox box = PlayerLoop.ResolvePath("Canvas/Free crystals box").GetComponent<FreeCrystalsBox>();
			typeof(FreeCrystalsBox).GetField("nextFreeCrystalDateTime", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(box, DateTime.MinValue);
			PlayerLoop.RunFor(1.2f);

			PlayerLoop.Command("click Canvas/Free crystals box/Box");
			Assert.Equal(50, Player.Instance.crystals);
			Assert.False(PlayerLoop.ResolvePath("Canvas/Free crystals box/Box").GetComponent<UnityEngine.UI.Button>().interactable);

			Time.timeScale = 100f;
			RunUntil(() => Active("Canvas/Our new games offer/Offer 1"), 50);
			Time.timeScale = 1f;
			Assert.False(Active("Canvas/Our new games offer/Offer 2"));
			PlayerLoop.Command("click Canvas/Our new games offer/Offer 1");
			Assert.Equal(100, Player.Instance.crystals);
			Assert.Equal(1, PlayerPrefs.GetInt("new game offer 1claimed"));
			Assert.False(Active("Canvas/Our new games offer/Offer 1"));
		}

		// After ten minutes away the welcome-back panel pays the offline income, twice over for an ad, and a
		// parking upgrade that ended meanwhile is complete.
		[Fact]
		public void Job28_WelcomeBackPanelPaysOfflineIncomeAndEndedTimersComplete()
		{
			StartGame();
			Parking.Instance.StartUpgrading();
			int level = Parking.Instance.level;
			Restart(TimeSpan.FromMinutes(10) + TimeSpan.FromSeconds(Parking.Instance.UpgradingTimeLeft()));

			Assert.True(PanelManager.Instance.IsPanelVisible(Panel.OfflineIncome));
			PlayerLoop.RunFor(1.5f);
			Assert.Equal(level + 1, Parking.Instance.level);
			Big_Integer moneyBefore = Player.Instance.money;
			ulong income = Field<ulong>(OfflineIncomePanel.Instance, "money");
			Assert.True(income > 0);

			// Away again before taking it: the whole time away is paid at the same rate, the earlier time not twice.
			int away = Field<int>(OfflineIncomePanel.Instance, "timeInSeconds");
			Restart(TimeSpan.FromMinutes(10));
			PlayerLoop.RunFor(1.5f);
			ulong whole = income * (ulong)Field<int>(OfflineIncomePanel.Instance, "timeInSeconds") / (ulong)away;
			income = Field<ulong>(OfflineIncomePanel.Instance, "money");
			Assert.InRange(income, whole - 2, whole + 2);
			moneyBefore = Player.Instance.money;
			PlayerLoop.Command("click Canvas/Offline income/Panel container(Clone)/Take x2");
			PlayerLoop.Command("click Canvas/Offline income/Panel container(Clone)/Take");
			Assert.False(PanelManager.Instance.IsPanelVisible(Panel.OfflineIncome));
			Assert.Equal((moneyBefore + new Big_Integer(income * 2)).ToString(), Player.Instance.money.ToString());
		}

		// With 10 M earned the sheikh comes; the state panel shows the cities, selling the factory moves it to
		// the next city with its rewards; the map shows the cities.
		[Fact]
		public void Job29_SheikhComesAndSellingTheFactoryMovesToTheNextCity()
		{
			Save("earnedMoneyCurrentPrestige", "10000000");
			StartGame();
			Assert.True(Sheikh.Instance.IsVisible());
			Assert.NotNull(PlayerLoop.ResolvePath("Canvas/Top bar/New area is available"));

			PlayerLoop.Command("click Canvas/Top bar/City container");
			string cities = "Canvas/Prestige/State panel(Clone)/Cities/";
			Assert.Equal("Forest", Text(cities + "Unlocked city(Clone)/City name"));
			Assert.Equal("Small village", Text(cities + "Unlocking city(Clone)/City name"));
			Assert.Equal("10.00M / 10M", Text(cities + "Unlocking city(Clone)/Progress/Text"));
			Assert.Equal(7, PlayerLoop.ResolvePath("Canvas/Prestige/State panel(Clone)/Cities").transform.children.Count(c => c.gameObject.name == "Locked city(Clone)"));
			PlayerLoop.Command("click " + cities + "Unlocking city(Clone)/Sell factory");
			Time.timeScale = 10f;
			RunUntil(() => Player.Instance.prestige == 1, 50);
			PlayerLoop.RunFor(0.5f);
			Time.timeScale = 1f;

			Assert.Equal("Small village", Text("Canvas/Top bar/City container/Text"));
			Assert.Equal("110000", Player.Instance.money.ToString());
			Assert.Equal(95, Player.Instance.crystals);
			Assert.Equal(50f, Player.Instance.percentOfIncreasePriceOfCars);
			PlayerLoop.Command("click Canvas/Menu/Right menu/Map button");
			Assert.NotNull(PlayerLoop.ResolvePath("Canvas/Panels/Map/Map(Clone)/Cities/Tokio"));
		}

		// With no money for materials and nothing to sell the bankruptcy panel offers a new game.
		[Fact]
		public void Job30_BankruptcyPanelOffersANewGame()
		{
			Save("money", "0");
			StartGame();
			Player.AddMoney(1);

			Assert.True(PanelManager.Instance.IsPanelVisible(Panel.Bankruptcy));
			PlayerLoop.Command("click Canvas/Bankruptcy/Panel container(Clone)/New game");
			RunUntil(() => Player.Instance.money.ToString() == "10000", 30);
			Assert.False(PanelManager.Instance.IsPanelVisible(Panel.Bankruptcy));
		}

		// A plane pays the price of the car being made times its multiplier; a gnome gives its crystals; a kite's and a
		// roe's bonus change the factors while they last; faster production shortens a stand's work.
		[Fact]
		public void PowerupRewardsAndBonusFactors()
		{
			PowerupsController.isTestingMode = true;
			StartGame();
			Time.timeScale = 10f;
			PlanePowerup plane = WaitForPowerup<PlanePowerup>();
			Time.timeScale = 1f;
			long price = Production.Instance.currentlyManufacturedCar.MaxPrice();
			int multiplier = Field<int>(plane, "_bonusMultiplier");
			float superPlane = Field<bool>(plane, "_isFastPlane") ? QuickUpgrades.Instance.GetUpgrade(QuickUpgradeType.SuperPlaneMoney) : 1f;
			long pay = Convert.ToInt64(price * multiplier * Combo.Instance.GetMultiplier());
			pay = superPlane == 1f ? pay : Convert.ToInt64(pay * superPlane);
			Big_Integer money = Player.Instance.money;
			Tap(plane);
			Assert.Equal((money + new Big_Integer((ulong)pay)).ToString(), Player.Instance.money.ToString());

			Time.timeScale = 10f;
			GnomePowerup gnome = WaitForPowerup<GnomePowerup>();
			Time.timeScale = 1f;
			Tap(gnome);
			PlayerLoop.RunFor(1.5f);
			Assert.Equal(48, Player.Instance.crystals);

			PowerupsController powerups = PowerupsController.Instance;
			KitePowerup.cheaperRawMaterialsPowerupIsOn = KitePowerup.higherTapPowerPowerupIsOn = RoePowerup.moreExpensiveCarsPowerupIsOn = true;
			Assert.Equal(0.8f, powerups.GetCheaperRawMaterialsFactor(), 3);
			Assert.Equal(1f, powerups.GetHigherTapPowerFactor(), 3);
			Assert.Equal(1.5f, powerups.GetMoreExpensiveCarsFactor(), 3);
			Stand stand = ProductionController.Instance.stands[0];
			stand.SetTimeOfFinishingSingleWork();
			float work = Field<float>(stand, "timeOfFinishingSingleWork");
			RoePowerup.fasterCarsProductionPowerupIsOn = true;
			stand.SetTimeOfFinishingSingleWork();
			Assert.Equal(work * 0.8f, Field<float>(stand, "timeOfFinishingSingleWork"), 3);
			KitePowerup.cheaperRawMaterialsPowerupIsOn = KitePowerup.higherTapPowerPowerupIsOn = false;
			Assert.Equal(1f, powerups.GetCheaperRawMaterialsFactor());
			Assert.Equal(0f, powerups.GetHigherTapPowerFactor());
		}

		// Offline income is paid for the time away at the average price of the car being made (with the bonuses under
		// way, once), one car each three taps of each stand; the time away shortens a kite's bonus.
		[Fact]
		public void OfflineIncomeRules()
		{
			StartGame();
			PowerupBonuses.Instance.ActivateRoeBonus(UnityEngine.Object.FindObjectsOfType<RoePowerup>().First(r => r.roePowerupType == RoePowerupType.MoreExpensiveCars));
			CarInformation car = Production.Instance.currentlyManufacturedCar;
			long perCar = CarSeller.Instance.GetCarOrSubassemblyPrice((car.MinPrice() + car.MaxPrice()) / 2);
			int carsTaps = 3 * car.features[Assets.Scripts.Production_line.OfflineIncome.CarParams.Taps] * ProductionController.Instance.numberOfStands;
			PowerupBonuses.Instance.ActivateKiteBonus(UnityEngine.Object.FindObjectsOfType<KitePowerup>().First());
			PlayerLoop.RunFor(1.2f);
			float left = SaveGame.GetFloat("kiteBonusTimeLeft"), time = Time.time;
			DateTime now = DateTime.UtcNow;
			Restart(TimeSpan.FromSeconds(100));

			// Away: the 100 s (on the game's clock, which may be set by the server's) and what the restart took; the
			// kite's time left: less by that and by the game time since.
			int away = Field<int>(OfflineIncomePanel.Instance, "timeInSeconds");
			Assert.InRange(away, 95, 110 + (int)(DateTime.UtcNow - now).TotalSeconds);
			Assert.Equal(Convert.ToUInt64((float)away / carsTaps * perCar), Field<ulong>(OfflineIncomePanel.Instance, "money"));
			Assert.InRange(Field<float>(PowerupBonuses.Instance, "kiteBonusTimeLeft"), left - away - (Time.time - time) - 0.5f, left - away + 0.1f);
			PlayerLoop.Command("click Canvas/Offline income/Panel container(Clone)/Take");
			Assert.False(PanelManager.Instance.IsPanelVisible(Panel.OfflineIncome));
		}

		// The factory can be sold at 10 M earned, four times more in each next city; the rewards grow with the city.
		[Fact]
		public void PrestigeThresholdsAndRewards()
		{
			Save("prestige", "2");
			Save("earnedMoneyCurrentPrestige", "159999999");
			StartGame();
			Assert.False(Sheikh.Instance.IsVisible());
			Player.AddMoney(1);
			Assert.True(Sheikh.Instance.IsVisible());

			Prestige.Instance.ShowStatePanel(false);
			string cities = "Canvas/Prestige/State panel(Clone)/Cities/";
			Assert.Equal("Warsaw", Text(cities + "Unlocking city(Clone)/City name"));
			Assert.Equal("+100 " + Sprites.crystalsSprite, Text(cities + "Unlocking city(Clone)/Crystals"));
			Assert.StartsWith("0% + <color=" + SharedData.lightGreen + ">150% ", Text(cities + "Unlocking city(Clone)/Bonus selling cars"));
			Assert.Equal("640M", Text(cities + "Locked city(Clone)/Money required"));
			Assert.True(PlayerLoop.ResolvePath(cities + "Unlocking city(Clone)/Sell factory").GetComponent<UnityEngine.UI.Button>().interactable);
		}

		// The panel comes when the money does not buy the first stand's raw material and nothing can be sold, once.
		[Fact]
		public void BankruptcyCondition()
		{
			Save("money", "0");
			StartGame();
			Big_Integer price = (Big_Integer)Convert.ToUInt64(Storehouse.Instance.rawMaterials.Values.First().GetPrice(false));
			Player.AddMoney(Convert.ToUInt64(price.ToString()));
			Assert.False(PanelManager.Instance.IsPanelVisible(Panel.Bankruptcy));

			Player.SubtractMoney(1);
			Assert.True(PanelManager.Instance.IsPanelVisible(Panel.Bankruptcy));
			PlayerLoop.Command("click Canvas/Bankruptcy/Panel container(Clone)/Close");
			Player.SubtractMoney(1);
			Assert.False(PanelManager.Instance.IsPanelVisible(Panel.Bankruptcy));
			Assert.True(Player.Instance.bankruptcyData.panelWasShown);
		}

		// --- helpers ---

		private static T WaitForPowerup<T>() where T : DefaultPowerup
		{
			T shown = null;
			RunUntil(() => (shown = UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(p => p.GetComponentInChildren<PowerupClickable>() != null)) != null, 400, 0.02f);
			return shown;
		}

		private static void Tap(DefaultPowerup powerup)
		{
			Transform t = powerup.GetComponentInChildren<PowerupClickable>().transform;
			string path = t.gameObject.name;
			for (Transform p = t.parent; p != null; p = p.parent)
			{
				path = p.gameObject.name + "/" + path;
			}
			PlayerLoop.Command("click " + path);
		}

		private static T Field<T>(object target, string name)
		{
			return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
		}
	}
}
