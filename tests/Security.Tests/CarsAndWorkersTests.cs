/*
 * Drives a started game by clicking scene paths through PlayerLoop.Command and advancing time with
 * PlayerLoop.RunFor or RunUntil. It checks parking, car sales, the merchant, production upgrades,
 * scientists and workers. Results are read both from singletons such as Parking.Instance,
 * Player.Instance, Production.Instance and HumanResources.Instance and from UI text found by path,
 * so each check ties game state to what is shown. xUnit builds a new instance for every test, so
 * each test gets its own data directory and seeded save, and Dispose deletes that directory
 * afterwards. Shared helpers park finished cars, build stand 1 and hire a worker.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Security.Tests.TestGame;

namespace Security.Tests
{
	// Cars, parking, sales and workers, played through the Game scene as its builder makes it.
	public class CarsAndWorkersTests : IDisposable
	{
		private readonly string dir = NewDataDir();

		public CarsAndWorkersTests()
		{
			// Seeds 1000000 money and 100 crystals; amounts asserted later (997000, 96, 93) are
			// counted from these.
			SeedSave("Tester", 1000000, 100);
			StartGame();
		}

		public void Dispose()
		{
			Directory.Delete(dir, true);
		}

		/// <summary>
		/// This constant shares its name with the Parking type, so the type is reached as
		/// global::Parking throughout the class.
		/// </summary>
		private const string Parking = "World/Parking area/Parking/";

		private const string Workers = "Canvas/All workers/All workers(Clone)/Mask/Content/";

		[Fact]
		public void Job12_FinishedCarsDriveToTheFirstFreeParkingSpots()
		{
			ParkCars(2);

			// Cars take the free spots in order, 01 then 02, and the counter shows 2 of 10.
			Assert.Equal(new[] { "parkingSpot01", "parkingSpot02" }, global::Parking.Instance.parkingCars.Select(car => car.parkingSpot.id));
			Assert.All(global::Parking.Instance.parkingCars, car => Assert.Equal(car.parkingSpot.transform.position, car.transform.position));
			Assert.Equal("2/10", Text(Parking + "Number of cars/Text"));
		}

		[Fact]
		public void Job13_ACarIsSoldOverTimeTappingSellsItFasterAndTheEarningsAnimate()
		{
			ParkCars(1);
			ParkingCar car = global::Parking.Instance.parkingCars[0];
			long price = car.price;
			Assert.True(PlayerLoop.ResolvePath(Parking + "Progressbar").activeInHierarchy);

			// Taps the progress bar up to 40 times, 0.1 s apart, stopping once the car drives off.
			// Every tap must spawn a currency animation.
			for (int i = 0; i < 40 && !car.isMovingAway; i++)
			{
				PlayerLoop.Command("click " + Parking + "Progressbar");
				Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<CurrencyAnimationImage>());
				PlayerLoop.RunFor(0.1f);
			}

			Assert.True(car.isMovingAway);
			// The combo text is the multiplier minus 1 as a percent; 55% would mean 1.55.
			Assert.Equal(Combo.Instance.GetMultiplier(), 1f + float.Parse(Text("Canvas/Combo/Percent").TrimEnd('%')) / 100f);
			// At 5% a tap, a multiplier above 1.5 needs more than ten taps to have counted.
			Assert.True(Combo.Instance.GetMultiplier() > 1.5f);
			// On sale the price is scaled by the multiplier and truncated to a long.
			Assert.Equal((long)(price * Combo.Instance.GetMultiplier()), car.price);
			Assert.True(long.Parse(Player.Instance.money.ToString()) > 1000000 + car.price);
			Assert.Equal(DisplayedAmount.GetDisplayedAmount(car.price), car.transform.Find("Canvas/Text").GetComponent<TextMeshProUGUI>().text);
			RunUntil(() => global::Parking.Instance.parkingCars.Count == 0, 600);
		}

		[Fact]
		public void Job14_TheMerchantBuysSomeOfTheParkedCars()
		{
			ParkCars(3);
			// ShowAnimation is private, so it is invoked by reflection to make the merchant appear
			// without waiting for it.
			typeof(Merchant).GetMethod("ShowAnimation", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(Merchant.Instance, null);
			PlayerLoop.Command("click World/Parking area/Merchant/Mechant animation(Clone)/Merchant");
			Assert.True(MerchantPanel.Instance.isVisible);
			long money = long.Parse(Player.Instance.money.ToString());
			// The offer text is read before Yes, because accepting closes the panel.
			string offerText = Text("Canvas/Merchant/Panel(Clone)/Offer");

			PlayerLoop.Command("click Canvas/Merchant/Panel(Clone)/Yes");

			Assert.False(MerchantPanel.Instance.isVisible);
			Assert.Null(PlayerLoop.ResolvePath("World/Parking area/Merchant/Mechant animation(Clone)"));
			ParkingCar[] sold = global::Parking.Instance.parkingCars.Where(car => car.soldToMerchant).ToArray();
			Assert.NotEmpty(sold);
			Assert.All(sold, car => Assert.True(car.isMovingAway));
			// The offer is the sum of the sold cars' max prices times the combo multiplier,
			// truncated to a long.
			long offer = (long)(sold.Sum(car => Production.Instance.GetCarMaxPrice(car.typeId)) * Combo.Instance.GetMultiplier());
			Assert.Equal(money + offer, long.Parse(Player.Instance.money.ToString()));
			Assert.EndsWith(" buy " + sold.Length + " of them from you for " + DisplayedAmount.GetDisplayedAmount(offer) + ".", offerText);
		}

		[Fact]
		public void Job15_ChooseTheProducedCarAndBuyItsUpgrades()
		{
			// Finishing development of car 1 makes it the produced car.
			Production.Instance.EndDevelopment(1);
			Assert.Equal(1, Production.Instance.currentlyManufacturedCar.id);
			Menu.Instance.ProductionButton();
			const string cars = "Canvas/Production/All cars(Clone)/Mask/Content/";
			Assert.Equal("Typ: Compact", Text(cars + "Car 0/Developed/Information/Car type"));

			PlayerLoop.Command("click " + cars + "Car 0/Developed/Buttons/Manufactured");
			// Clicking Manufactured on Car 0 switches production back to car 0.
			Assert.Equal(0, Production.Instance.currentlyManufacturedCar.id);
			PlayerLoop.Command("click " + cars + "Car 0/Developed/Buttons/Upgrades");
			const string upgrades = "Canvas/Production/Upgrades of car(Clone)/";
			long maxPrice = Production.Instance.cars[0].MaxPrice();
			PlayerLoop.Command("click " + upgrades + "Car value/Upgrade");
			PlayerLoop.Command("click " + upgrades + "Sell time/Upgrade");

			Assert.Equal(1, Production.Instance.cars[0].carValueLevel);
			Assert.Equal(1, Production.Instance.cars[0].sellTimeLevel);
			// Car value level 1 raises the max price by 5%.
			Assert.Equal((long)(maxPrice * 1.05), Production.Instance.cars[0].MaxPrice());
			// Together the two upgrades took 7500 money and 4 crystals.
			Assert.Equal("1000000", (long.Parse(Player.Instance.money.ToString()) + 7500).ToString());
			Assert.Equal(96, Player.Instance.crystals);
			Assert.Equal("+5%", PlayerLoop.ResolvePath(upgrades + "Car value/Current bonus/Percent").GetComponent<Text>().text);
		}

		[Fact]
		public void Job16_ScientistsAreHiredAndUnlockTheNextCar()
		{
			Menu.Instance.ProductionButton();
			PlayerLoop.Command("click Canvas/Production/All cars(Clone)/Scientists button");
			const string panel = "Canvas/Scientists/Panel container(Clone)/";
			Assert.Equal("1", Text(panel + "Scientists/Number"));

			PlayerLoop.Command("click " + panel + "Hire scientist");
			PlayerLoop.Command("click " + panel + "Reduce time");

			// Hiring and reducing the time took 3000 money and 7 crystals and left a time of 6.8.
			Assert.Equal("2", Text(panel + "Scientists/Number"));
			Assert.Equal("997000", Player.Instance.money.ToString());
			Assert.Equal(93, Player.Instance.crystals);
			Assert.Equal(6.8f, Scientists.Instance.data.time, 3);
			Assert.Equal(CarStatus.DevelopmentInProgress, Production.Instance.cars[1].carStatus);

			// Points are set directly so that car 1's development finishes within the 120 limit
			// given to RunUntil.
			Scientists.Instance.data.points = 178;
			RunUntil(() => Production.Instance.WasCarDeveloped(1), 120);
			// Once car 1 is developed it becomes the produced car, and car 2 moves into
			// development.
			Assert.Equal(1, Production.Instance.currentlyManufacturedCar.id);
			Assert.Equal(CarStatus.DevelopmentInProgress, Production.Instance.cars[2].carStatus);
		}

		[Fact]
		public void Job17_HireAWorkerInTheRecruitmentDepartmentAndRefreshTheList()
		{
			BuildStand1();
			PlayerLoop.Command("click Canvas/Menu/Left menu/Human resources button");
			// Only stand 1 is built here, and stand 2's Employ button is not interactable.
			Assert.False(PlayerLoop.ResolvePath(Workers + "Stand 2/No worker/Employ").GetComponent<Button>().interactable);
			PlayerLoop.Command("click " + Workers + "Stand 1/No worker/Employ");
			const string department = "Canvas/Recruitment department/Recruitment Department(Clone)/";
			Worker[] offers = HumanResources.Instance.GetWorkersForStand().ToArray();
			Assert.Equal(4, offers.Length);

			PlayerLoop.Command("click " + department + "Replace workers advertisement");
			Worker[] refreshed = HumanResources.Instance.GetWorkersForStand().ToArray();
			// Replacing the advertisement brings a list that shares no worker with the old one.
			Assert.Empty(refreshed.Intersect(offers));
			Assert.Equal(refreshed[0].name, PlayerLoop.ResolvePath(department + "Workers/Worker 1/Information/Worker name").GetComponent<Text>().text);
			// With no crystals, Employ on Worker 4 opens exactly one crystal-buying panel instead
			// of hiring.
			Player.SetCrystals(0);
			PlayerLoop.Command("click " + department + "Workers/Worker 4/Employ");
			Assert.Single(PlayerLoop.ResolvePath("Canvas/Buying crystals").transform.Cast<Transform>(), panel => panel.name == "Panel container(Clone)");

			// Worker 1 is hired even with no crystals, after which the department closes and stand
			// 1 shows the name.
			PlayerLoop.Command("click " + department + "Workers/Worker 1/Employ");

			Assert.Same(refreshed[0], HumanResources.Instance.GetWorker(ProductionController.Instance.GetStand(1)));
			Assert.Null(PlayerLoop.ResolvePath("Canvas/Recruitment department/Recruitment Department(Clone)"));
			Assert.Equal(refreshed[0].name, PlayerLoop.ResolvePath(Workers + "Stand 1/Worker employed/Information/Worker name").GetComponent<Text>().text);
		}

		[Fact]
		public void Job18_AllWorkersAreShownWithTheExplanationOfPerks()
		{
			Worker worker = Employ();
			PlayerLoop.Command("click Canvas/Menu/Left menu/Human resources button");

			Assert.False(PlayerLoop.ResolvePath(Workers + "Stand 1/No worker").activeSelf);
			Assert.Equal("Wynagrodzenie: " + worker.Wages() + " " + Sprites.moneySprite, Text(Workers + "Stand 1/Worker employed/Information/Wages"));
			Assert.Equal("Konserwator", Text(Workers + "Maintenance person/Title"));
			Assert.True(PlayerLoop.ResolvePath(Workers + "Maintenance person/No worker").activeSelf);

			PlayerLoop.Command("click Canvas/All workers/All workers(Clone)/Explanation of perks");
			// The speed perk's entry lists 10, 20 and 10, the same maxima SetMaxCharacteristics
			// gives that perk.
			Assert.Equal("- Dokładność 10\n- Szybkość 20\n- Siła 10\n\n", Text("Canvas/Explanation of perks/Explanation of perks panel(Clone)/Mask/Content/Szybkość/Information"));
		}

		[Fact]
		public void Job19_AWorkerIsTrainedAndDismissed()
		{
			Worker worker = Employ();
			PlayerLoop.Command("click Canvas/Menu/Left menu/Human resources button");
			PlayerLoop.Command("click " + Workers + "Stand 1/Worker employed/Buttons/Training");
			const string training = "Canvas/Training/Training panel(Clone)/";
			PlayerLoop.Command("click " + training + "Training not in progress/Train");
			// Starting training uses up the one available training.
			Assert.True(worker.trains);
			Assert.Equal(0, worker.availableTraining);
			Assert.True(PlayerLoop.ResolvePath(training + "Training in progress").activeSelf);

			// Watching the ad ends training at once, with one training counted and at least 2
			// characteristic points gained in total.
			PlayerLoop.Command("click " + training + "Training in progress/Watch ad");
			Assert.False(worker.trains);
			Assert.Equal(1, worker.trainingInformation.amountOfTrainingCompleted);
			Assert.True(worker.characteristics.accuracy + worker.characteristics.speed + worker.characteristics.strength >= 2);

			PlayerLoop.Command("click Canvas/Training/MediumToLarge(Clone)/Close button");
			// Wages are read before dismissal, because dismissal costs three times this amount.
			long wages = worker.Wages();
			PlayerLoop.Command("click " + Workers + "Stand 1/Worker employed/Buttons/Dismiss");
			PlayerLoop.Command("click Canvas/Dismiss/Dismissal panel(Clone)/Pay/Button");

			Assert.Null(HumanResources.Instance.GetWorker(ProductionController.Instance.GetStand(1)));
			Assert.Equal((1000000 - 3 * wages).ToString(), Player.Instance.money.ToString());
			Assert.True(PlayerLoop.ResolvePath(Workers + "Stand 1/No worker").activeSelf);
		}

		[Fact]
		public void ACarIsPricedByItsIdealPartsAndSoldInThreeSecondsATap()
		{
			CarInformation compact = Production.Instance.cars[0];
			Assert.Equal(2 * compact.MinPrice(), compact.MaxPrice());
			foreach (int idealPoints in new[] { 0, 5 })
			{
				// idealPoints 0 prices a car at MinPrice, and 5 prices it at MaxPrice.
				global::Parking.Instance.CreateParkingCar(new SubassemblyData { carInformation = compact, idealPoints = idealPoints });
			}

			Assert.Equal(new[] { compact.MinPrice(), compact.MaxPrice() }, global::Parking.Instance.parkingCars.Select(car => car.price));
			Assert.All(global::Parking.Instance.parkingCars, car => Assert.Equal(30f, car.sellingTime));
			Combo.Instance.AddPercent();
			// One AddPercent makes the multiplier 1.05, so CarSeller turns 1000 into 1050.
			Assert.Equal((long)(1000 * 1.05f), CarSeller.Instance.GetCarOrSubassemblyPrice(1000));
		}

		[Fact]
		public void TheComboGrowsFivePercentATapUpTo250Percent()
		{
			// 50 taps of 5% reach the 250% cap, and the further 10 leave it there; the multiplier
			// is 1 + 2.5 = 3.5.
			for (int i = 0; i < 60; i++)
			{
				Combo.Instance.AddPercent();
			}
			Assert.Equal("250%", Text("Canvas/Combo/Percent"));
			Assert.Equal(3.5f, Combo.Instance.GetMultiplier());
		}

		[Fact]
		public void TheParkingCapacityOfEachEraDoesNotGrowWithTheCurrentLevel()
		{
			Assert.Equal(new[] { 0, 106, 250, 394 }, global::Parking.Instance.maxCapacitiesOnEraChange);
			// Raising the level and the number of spots leaves the per-era capacity list
			// unchanged.
			global::Parking.Instance.data.level = 5;
			global::Parking.Instance.data.parkingSpotsNumber = 50;
			Assert.Equal(new[] { 0, 106, 250, 394 }, global::Parking.Instance.GetListOfMaxCapacitiesOnEraChange());
		}

		[Fact]
		public void WagesGrowWithTheCharacteristicsButNotForALoyalWorker()
		{
			// With no characteristics the wage is the base 100; accuracy 1 plus speed 2 adds 34;
			// the Loyalty perk keeps the base.
			Worker worker = new Worker { wages = 100, Perk = Perks.Speed };
			Assert.Equal(100, worker.Wages());
			worker.characteristics.accuracy = 1;
			worker.characteristics.speed = 2;
			Assert.Equal(100 + 34, worker.Wages());
			worker.Perk = Perks.Loyalty;
			Assert.Equal(100, worker.Wages());
		}

		[Fact]
		public void PerksSetWhatTrainingCanReachAndTrainingNeedsATrainingPoint()
		{
			Worker worker = new Worker { perk = Perks.SpeedAtOneShift };
			// The stored perk SpeedAtOneShift reads back through Perk as Speed.
			Assert.Equal(Perks.Speed, worker.Perk);
			worker.SetMaxCharacteristics();
			Assert.Equal((10, 20, 10), (worker.characteristics.maxAccuracy, worker.characteristics.maxSpeed, worker.characteristics.maxStrength));
			worker.Perk = Perks.Retiree;
			worker.SetMaxCharacteristics();
			Assert.Equal(0, worker.characteristics.maxStrength);
			worker.characteristics.accuracy = 10;
			worker.characteristics.speed = 10;
			// Under the Retiree perk, with accuracy and speed at 10, CanTrain returns false.
			Assert.False(worker.CanTrain());

			Worker employed = Employ();
			employed.availableTraining = 0;
			// With no training available, StartTraining does not start one.
			HumanResources.Instance.StartTraining(employed);
			Assert.False(employed.trains);
			// Training takes 300 at level 0 and 600 at level 1, and skipping at level 1 costs 10
			// crystals.
			Assert.Equal((300f, 600f), (HumanResources.Instance.GetTrainingTime(0), HumanResources.Instance.GetTrainingTime(1)));
			Assert.Equal(10, HumanResources.Instance.GetSkipTrainingPriceInCrystals(1));
		}

		// Finished cars of the produced car, handed to the parking as the last stand hands them, then driven in.
		private static void ParkCars(int count)
		{
			for (int i = 0; i < count; i++)
			{
				// idealPoints 5 gives each car its max price.
				global::Parking.Instance.CreateParkingCar(new SubassemblyData { carInformation = Production.Instance.currentlyManufacturedCar, idealPoints = 5 });
			}
			// Waits, up to a limit of 200, until every car has reached the Parked state.
			RunUntil(() => global::Parking.Instance.parkingCars.All(car => car.state == ParkingCarState.Parked), 200);
		}

		private static void BuildStand1()
		{
			Stand stand = ProductionController.Instance.GetStand(1);
			// Creates, constructs and then skips the build timer with currency; RunFor lets the
			// stand finish.
			PlayerLoop.Command("click World/Production line/Stand 1/Create stand button");
			PlayerLoop.Command("click Canvas/Build or upgrade stand/Build stand(Clone)/Construct button");
			PlayerLoop.Command("click World/Production line/Stand 1/Timer/Build or upgrade timer(Clone)/Skip currency button");
			PlayerLoop.RunFor(0.3f);
			Assert.True(stand.WasBuilt());
			// Money and crystals go back to the seeded amounts so that later costs are counted
			// from 1000000 and 100.
			Player.SetMoney(1000000);
			Player.SetCrystals(100);
		}

		// A worker of a speed perk, hired for stand 1 with one training.
		private static Worker Employ()
		{
			BuildStand1();
			// Points HumanResources at stand 1 before taking the first worker it offers. The perk
			// is then changed, so the maxima are recomputed to match it.
			HumanResources.Instance.selectedStandName = ProductionController.Instance.GetStand(1).standName;
			Worker worker = HumanResources.Instance.GetWorkersForStand()[0];
			worker.Perk = Perks.Speed;
			worker.SetMaxCharacteristics();
			worker.availableTraining = 1;
			HumanResources.Instance.EmployWorker(worker);
			return worker;
		}
	}
}
