/*
 * Drives the production line end to end through the Game scene. Each test seeds a save with 100000
 * money and 100 crystals, starts the game, clicks scene objects by path through PlayerLoop
 * commands, and reads back the stand, storehouse, parking and era singletons. The helper Build is
 * reused wherever a test needs a finished stand: it clicks a stand's create, construct and skip
 * buttons. Tap clicks a stand's work button, and Stand looks stands up by number. The last tests
 * skip the scene and query UpgradeTimeAndPrice and Storehouse for the price and time rules the
 * jobs rely on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Scripts.Production_line.OfflineIncome;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Security.Tests.TestGame;

namespace Security.Tests
{
	// The production line, played through the Game scene as its builder makes it.
	public class ProductionLineTests : IDisposable
	{
		/// <summary>
		/// Scene-path prefix shared by every stand; each stand's objects sit under "Stand N/" below
		/// it.
		/// </summary>
		private const string Line = "World/Production line/";

		/// <summary>
		/// xUnit builds a new instance for each test, so every test gets its own data directory,
		/// which Dispose deletes recursively.
		/// </summary>
		private readonly string dir = NewDataDir();

		public ProductionLineTests()
		{
			// Later assertions count down from these seeded amounts; for example, 100000 money
			// becomes 99000 after a 1000 build.
			SeedSave("Tester", 100000, 100);
			StartGame();
		}

		public void Dispose()
		{
			// Time.timeScale is static engine state, so Job7's setting of 10 would otherwise carry
			// into the tests that run after it.
			Time.timeScale = 1f;
			Directory.Delete(dir, true);
		}

		[Fact]
		public void Job5_BuildAStandPayForItAndSkipTheBuild()
		{
			Stand stand = Stand(1);
			PlayerLoop.Command("click " + Line + "Stand 1/Create stand button");
			// The build panel shows the stand's 10 s construction time before anything is paid.
			Assert.Equal("Czas budowy [10s]", Text("Canvas/Build or upgrade stand/Build stand(Clone)/Construction time"));
			PlayerLoop.Command("click Canvas/Build or upgrade stand/Build stand(Clone)/Construct button");
			Assert.Equal(StandState.Building, stand.state);
			// Construction costs 1000, taken when the build starts: the seeded 100000 is already
			// 99000 while the stand is still Building.
			Assert.Equal("99000", Player.Instance.money.ToString());

			PlayerLoop.Command("click " + Line + "Stand 1/Timer/Build or upgrade timer(Clone)/Skip currency button");
			PlayerLoop.RunFor(0.3f);

			// Skipping the first stand's build costs 3 crystals (100 to 97), the same figure
			// AmountOfCrystalsToSkipBuildOfStand(1) gives in the price test.
			Assert.Equal(97, Player.Instance.crystals);
			Assert.True(stand.WasBuilt());
			// Finishing stand 1 makes only stand 2 available; stand 3 stays hidden.
			Assert.Equal(StandState.Available, Stand(2).state);
			Assert.Equal(StandState.Hidden, Stand(3).state);
		}

		[Fact]
		public void Job6_AnUpgradeStartedWithACarAtTheStandIsShortenedAndSkippedAfterARestart()
		{
			Stand stand = Build(1);
			// The upgrade is started only once a car occupies the stand, so the relaunch below
			// must keep that car.
			RunUntil(() => stand.subassembly != null, 120);
			PlayerLoop.Command("click " + Line + "Stand 1/Upgrade button");
			PlayerLoop.Command("click Canvas/Build or upgrade stand/Upgrade stand(Clone)/Upgrade button");
			Assert.Equal(StandState.Upgrading, stand.state);
			PlayerLoop.Command("click " + Line + "Stand 1/Timer/Build or upgrade timer(Clone)/Reduce by 45% button");
			// A 45% reduction leaves at most 55% of the upgrade time; the bound of 0.56 allows a
			// little slack.
			Assert.True(stand.UpgradingTimeLeft() < 0.56f * stand.upgradingTimeInSeconds);

			// A pause, a short run, a reload of PlayerPrefs and StartGame together act as quitting
			// and relaunching; the stand is fetched again afterwards.
			PlayerLoop.Command("pause");
			PlayerLoop.RunFor(0.2f);
			PlayerPrefs.Reload();
			StartGame();
			stand = Stand(1);
			// The car that sat at the stand when the upgrade began must still be there after the
			// relaunch.
			Assert.NotNull(stand.subassembly);
			PlayerLoop.Command("click " + Line + "Stand 1/Timer/Build or upgrade timer(Clone)/Skip currency button");
			PlayerLoop.RunFor(0.3f);

			// After the skipped upgrade the stand is at level 1 with accuracy 1 and a minimum
			// durability of 17, and it is producing again.
			Assert.Equal(1, stand.level);
			Assert.Equal(1, stand.accuracy);
			Assert.Equal(17, stand.durablityMin);
			Assert.Equal(StandState.Production, stand.state);
		}

		[Fact]
		public void Job7_AHiredWorkerMakesTheCarWithoutTapsTapsSpeedItUpAndItMovesOn()
		{
			Stand stand = Build(1);
			// The testing panel's Employ all workers button makes production advance without
			// player taps.
			PlayerLoop.Command("click Canvas/Testing/Testing button");
			PlayerLoop.Command("click Canvas/Testing/Container/Employ all workers");
			RunUntil(() => stand.subassembly != null && stand.productionTapsNeeded > 0, 120);
			Subassembly car = stand.subassembly;

			// At least one tap's worth of progress with no clicks shows that the worker alone is
			// building the car.
			RunUntil(() => stand.data.productionTaps >= 1f, 40);
			Assert.NotEqual("0%", Text(Line + "Stand 1/Progressbar/Percent"));
			float taps = stand.data.productionTaps;
			Tap(stand, 1);
			// A player tap adds exactly one to productionTaps on top of the worker's progress, and
			// the combo display then reads 5%.
			Assert.Equal(taps + 1f, stand.data.productionTaps);
			Assert.Equal("5%", Text("Canvas/Combo/Percent"));
			// Ten-times speed only shortens the wait for the car to leave; Dispose sets it back to
			// 1.
			Time.timeScale = 10f;
			RunUntil(() => stand.subassembly == null, 100);

			Assert.Equal(1, stand.unitsProduced);
			// The finished car leaves with its upgradeLevel raised to 1 and counts as the stand's
			// first unit.
			Assert.Equal(1, car.upgradeLevel);
		}

		[Fact]
		public void Job8_AWornStandIsRepairedByTappingEveryTime()
		{
			Stand stand = Build(1);
			// Two rounds show that a repair can be done again, not just once.
			for (int repair = 0; repair < 2; repair++)
			{
				// Setting unitsProduced to durablityMin wears the stand out without producing
				// cars, and SetRepairButtonActive is called directly to show the button.
				stand.data.unitsProduced = stand.durablityMin;
				stand.appearance.SetRepairButtonActive();
				Assert.True(Active(Line + "Stand 1/Repair button"));
				// Exactly clicksToRepair clicks are needed; after the last one the unit counter is
				// back at 0 and the button hides.
				for (int i = 0; i < stand.clicksToRepair; i++)
				{
					PlayerLoop.Command("click " + Line + "Stand 1/Repair button");
				}
				Assert.Equal(0, stand.unitsProduced);
				Assert.False(Active(Line + "Stand 1/Repair button"));
			}
		}

		[Fact]
		public void Job9_AStandRunsOutOfRawMaterialsAndQuickButtonsBuyMore()
		{
			Stand stand = Build(1);
			RawMaterial material = Storehouse.Instance.rawMaterials[0];
			RunUntil(() => stand.subassembly != null && stand.productionTapsNeeded > 0, 120);
			// The seed leaves the first raw material at 0, so after all of the car's taps the
			// stand stops in NoMaterials.
			Assert.Equal(0, material.quantity);
			Tap(stand, stand.productionTapsNeeded);
			Assert.Equal(StandState.NoMaterials, stand.state);
			// The low quick button offers 1 unit. The medium one, clicked next, buys 5 units at
			// 200 each, so money falls by 1000, materials reach 5 and the quick buttons hide.
			Assert.Equal("1", Text(Line + "Stand 1/Quick buttons/Low/Text", true));
			string money = Player.Instance.money.ToString();

			PlayerLoop.Command("click " + Line + "Stand 1/Quick buttons/Medium");

			Assert.Equal(5, material.quantity);
			Assert.Equal((long.Parse(money) - 5 * 200).ToString(), Player.Instance.money.ToString());
			Assert.NotEqual(StandState.NoMaterials, stand.state);
			Assert.False(Active(Line + "Stand 1/Quick buttons"));
		}

		[Fact]
		public void Job10_UpgradeTheStorehouseAndTheParkingShortenAndSkip()
		{
			// The storehouse and parking upgrades cost 1000 each, so 100000 ends at 98000; the
			// skips spend crystals, not money.
			PlayerLoop.Command("click World/Storehouse area/Storehouse/Upgrade button");
			PlayerLoop.Command("click Canvas/Upgrade storehouse/Upgrade storehouse(Clone)/Upgrade button");
			Assert.True(Storehouse.Instance.upgradingInProgress);
			PlayerLoop.Command("click World/Storehouse area/Storehouse/Timer/Build or upgrade timer(Clone)/Reduce by 45% button");
			// As with stands, a 45% reduction must leave under 56% of the storehouse's upgrade
			// time.
			Assert.True(Storehouse.Instance.UpgradingTimeLeft() < 0.56f * Storehouse.Instance.upgradingTimeInSeconds);
			PlayerLoop.Command("click World/Storehouse area/Storehouse/Timer/Build or upgrade timer(Clone)/Skip currency button");

			PlayerLoop.Command("click World/Parking area/Parking/Upgrade button");
			PlayerLoop.Command("click Canvas/Upgrade parking/Upgrade parking(Clone)/Upgrade button");
			Assert.True(Parking.Instance.upgradingInProgress);
			PlayerLoop.Command("click World/Parking area/Parking/Timer/Build or upgrade timer(Clone)/Skip currency button");
			// 1.2 s gives both skipped upgrades time to finish before their results are read.
			PlayerLoop.RunFor(1.2f);

			Assert.Equal(1, Storehouse.Instance.level);
			// At level 1 the storehouse holds 60 and the parking has 18 spots.
			Assert.Equal(60, Storehouse.Instance.capacity);
			Assert.Equal(1, Parking.Instance.level);
			Assert.Equal(18, Parking.Instance.parkingSpotsNumber);
			Assert.Equal("98000", Player.Instance.money.ToString());
		}

		[Fact]
		public void Job11_TheWholeLineBuiltGivesCongratulationsAndTheErasComeWithTheLevels()
		{
			// Builds and skips all five stands; Build asserts that each one finished.
			for (int number = 1; number <= 5; number++)
			{
				Build(number);
			}
			PlayerLoop.RunFor(0.3f);

			// Completing the whole line leaves the era at 1, sets allStandsWereBuilt and raises
			// the congratulations panel, which OK closes.
			Assert.Equal(1, Era.Instance.GetEra());
			Assert.True(ProductionController.Instance.data.allStandsWereBuilt);
			Assert.Equal("Wybudowałeś całą linię produkcyjną!", Text("Canvas/Congratulations/Congratulations(Clone)/Information"));
			PlayerLoop.Command("click Canvas/Congratulations/Congratulations(Clone)/OK button");
			Assert.False(PanelManager.Instance.IsPanelVisible(Panel.Congratulations));

			// The next era comes when every stand and the storehouse reach its level, once.
			foreach (Stand stand in ProductionController.Instance.stands)
			{
				// Levels are written straight into the stands' data, and TryToAddEra is then
				// called by hand to test its condition.
				stand.data.level = 4;
			}
			Era.Instance.TryToAddEra();
			// Stands at level 4 alone leave the era at 1. Once the storehouse is at 9 as well the
			// era rises to 2, and a repeated call leaves it at 2.
			Assert.Equal(1, Era.Instance.GetEra());
			Storehouse.Instance.data.level = 9;
			Era.Instance.TryToAddEra();
			Assert.Equal(2, Era.Instance.GetEra());
			Era.Instance.TryToAddEra();
			Assert.Equal(2, Era.Instance.GetEra());
		}

		[Fact]
		public void ABuildGoesOnAfterARestartAndOfflineTimeFinishesIt()
		{
			// Here the build is left running, not skipped, across Restart.
			PlayerLoop.Command("click " + Line + "Stand 1/Create stand button");
			PlayerLoop.Command("click Canvas/Build or upgrade stand/Build stand(Clone)/Construct button");
			Restart();
			Stand stand = Stand(1);
			Assert.Equal(StandState.Building, stand.state);
			// buildingTimePassed keeps growing after the restart, so the restored build goes on
			// counting.
			float passed = stand.buildingTimePassed;
			PlayerLoop.RunFor(1f);
			Assert.True(stand.buildingTimePassed > passed);

			// TryToAddOfflineTimeForBuilding is an iterator, so it runs through the controller's
			// StartCoroutine; with these arguments the build is done within 0.3 s.
			ProductionController.Instance.StartCoroutine(stand.TryToAddOfflineTimeForBuilding(0f, 60));
			PlayerLoop.RunFor(0.3f);

			Assert.True(stand.WasBuilt());
		}

		[Fact]
		public void PricesAndTimesOfUpgradesGrowByTheirTiers()
		{
			UpgradeTimeAndPrice rules = UpgradeTimeAndPrice.Instance;
			// Stand upgrade prices by level: 1000 at 1, 3000 at 2, 27000 at 4, 62099 at 5 and
			// 3475625 at 10, so they do not grow by one constant factor.
			Assert.Equal(new long[] { 1000, 3000, 27000, 62099, 3475625 }, new[] { 1, 2, 4, 5, 10 }.Select(rules.GetStandUpgradePrice));
			// Upgrade times are compared to two decimals: 180 s at level 1 and 1411.2 s at level
			// 3.
			Assert.Equal(180f, rules.GetStandUpgradeTime(1), 2);
			Assert.Equal(1411.2f, rules.GetStandUpgradeTime(3), 2);
			// Storehouse and parking prices grow by 1.8 per level (1000, 1800, 3240); the
			// storehouse's level-2 upgrade takes 204 s.
			Assert.Equal(new long[] { 1000, 1800, 3240 }, new[] { 1, 2, 3 }.Select(rules.GetParkingAndStorehouseUpgradePrice));
			Assert.Equal(204f, rules.GetParkingAndStorehouseUpgradeTime(2, UpgradeBuildingType.Storehouse), 3);
			// The skip-cost tables map 1 and 2 to 3 and 10 crystals for builds, 14, 15 and 20 to
			// 10, 15 and 20 for stand upgrades, and 30, 31 and 41 to 10, 15 and 20 for storehouse
			// or parking upgrades.
			Assert.Equal(new[] { 3, 10 }, new[] { 1, 2 }.Select(rules.AmountOfCrystalsToSkipBuildOfStand));
			Assert.Equal(new[] { 10, 15, 20 }, new[] { 14, 15, 20 }.Select(rules.AmountOfCrystalsToSkipUpgradeOfStand));
			Assert.Equal(new[] { 10, 15, 20 }, new[] { 30, 31, 41 }.Select(rules.AmountOfCrystalsToSkipUpgradeOfParkingOrStorehouse));
		}

		[Fact]
		public void RawMaterialsArePricedPerUnitAndSoldForAThirdOfThePrice()
		{
			Storehouse storehouse = Storehouse.Instance;
			// The two arguments are not interchangeable: (3, 1) costs 300 and (1, 3) costs 600.
			Assert.Equal(300, storehouse.GetPriceForBuyingMaterials(3, 1));
			Assert.Equal(600, storehouse.GetPriceForBuyingMaterials(1, 3));
			Assert.Equal(35, storehouse.GetPriceForSelingMaterials(2, 1));
			Dictionary<CarParams, int> compact = new Dictionary<CarParams, int>
			{
				{ CarParams.FirstResource, 1 }, { CarParams.SecondResource, 1 }, { CarParams.ThirdResource, 1 }, { CarParams.FourthResource, 1 }, { CarParams.FifthResource, 1 }
			};
			// A car that needs one unit of each of the five resources costs 1000 in materials.
			Assert.Equal(1000, storehouse.GetPriceOfMaterialsNeededToBuildCar(compact));
		}

		// Opens the build panel, builds and skips the build with crystals.
		private static Stand Build(int number)
		{
			PlayerLoop.Command("click " + Line + "Stand " + number + "/Create stand button");
			PlayerLoop.Command("click Canvas/Build or upgrade stand/Build stand(Clone)/Construct button");
			PlayerLoop.Command("click " + Line + "Stand " + number + "/Timer/Build or upgrade timer(Clone)/Skip currency button");
			// 0.3 s lets the skipped build finish; if it did not, the assertion stops the calling
			// test here.
			PlayerLoop.RunFor(0.3f);
			Assert.True(Stand(number).WasBuilt());
			return Stand(number);
		}

		private static void Tap(Stand stand, int times)
		{
			// The loop ends early once the car has left, so leftover taps never land on a stand
			// with no car.
			for (int i = 0; i < times && stand.subassembly != null; i++)
			{
				PlayerLoop.Command("click " + Line + "Stand " + stand.number + "/Work button");
			}
		}

		/// <summary>
		/// Stand numbers start at 1, matching the scene's "Stand 1" names.
		/// </summary>
		private static Stand Stand(int number)
		{
			return ProductionController.Instance.GetStand(number);
		}
	}
}
