/*
 * Plays achievements, tasks, the daily-login calendar, bonuses, quick upgrades and the piggy bank
 * through the Game scene. Every test starts from a save with 100000 money, 100 crystals and the
 * tutorial skipped. Jobs act through clicks or the singletons' own methods, then usually call
 * Restart to check that their changes were saved and loaded back. Rule tests set levels, amounts
 * and dates directly and read prices, eras and timers. PassDays edits the saved calendar and
 * relaunches, Do feeds a task's progress events to Tasks, and Find and Button resolve scene paths.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Security.Tests.TestGame;

namespace Security.Tests
{
	// Achievements, tasks, the daily-login calendar, bonuses, quick upgrades and the piggy bank, played
	// through the Game scene as its builder makes it; then the rules they rest on.
	public class ProgressAndRewardsTests : IDisposable
	{
		/// <summary>
		/// A new directory for each test instance, deleted recursively in Dispose.
		/// </summary>
		private readonly string dir = NewDataDir();

		public ProgressAndRewardsTests()
		{
			SeedSave("Tester", 100000, 100);
			// The tutorial record is saved before StartGame so the game loads with it already
			// skipped.
			Save("tutorial", JsonConvert.SerializeObject(new TutorialData { skip = true }));
			StartGame();
		}

		public void Dispose()
		{
			Directory.Delete(dir, true);
		}

		[Fact]
		public void Job20_EarnedMoneyUnlocksAnAchievementWhoseRewardIsCollected()
		{
			Achievement money = Achievements.Instance.data.achievements.First(a => a.type == AchievementType.Money);
			// Earning 100000 fills the first money level, so its reward can be collected at once.
			Player.AddMoney(100000L);
			Assert.True(money.rewardCanBeCollected);
			const string unlocked = "Canvas/Achievements/Achievement unlocked animation container/Achievement unlocked animation(Clone)";
			// The unlock animation appears a few frames later. One more frame passes before the
			// click, and two frames after it the animation is gone.
			RunUntil(() => Find(unlocked) != null);
			PlayerLoop.Frame();
			PlayerLoop.Command("click " + unlocked + "/Background");
			PlayerLoop.RunFrames(2);
			Assert.Null(Find(unlocked));

			PlayerLoop.Command("click Canvas/Menu/Right menu/Achievements button");
			Assert.Equal("100K/100K", money.container.transform.Find("Progress/Fill Area/Description").GetComponent<Text>().text);
			money.container.transform.Find("Collect").GetComponent<Button>().onClick.Invoke();
			// Collecting pays 5 crystals (100 to 105) and moves to level 1. The required amount is
			// subtracted, so 100K of 100K becomes 0 of the next 3M, and the Collect button is
			// disabled again.
			Assert.Equal(105, Player.Instance.crystals);
			Assert.Equal(1, money.level);
			Assert.Equal("0/3M", money.container.transform.Find("Progress/Fill Area/Description").GetComponent<Text>().text);
			Assert.False(money.container.transform.Find("Collect").GetComponent<Button>().interactable);

			// Achievements save at most every 5 s; what changed meanwhile is saved on the next clock tick (15 s).
			PlayerLoop.RunFor(16f);
			Restart();
			Assert.Equal(1, Achievements.Instance.data.achievements.First(a => a.type == AchievementType.Money).level);
			// Collecting one achievement counts once toward the achievement for collecting
			// achievements, and that count survives the restart.
			Assert.Equal(1, Achievements.Instance.data.achievements.First(a => a.type == AchievementType.Achievement).amount);
		}

		[Fact]
		public void Job21_ATaskIsChosenDoneAndRewardedThenTheNextWaits()
		{
			PlayerLoop.Command("click Canvas/Menu/Right menu/Tasks button");
			// Tasks that train workers are left out, since Do reports only taps, upgrades and
			// built cars. The panel numbers its tasks from 1, hence choice + 1.
			int choice = Tasks.Instance.tasksToSelectFrom.FindIndex(t => t.type != TaskType.TrainWorkers);
			Task task = Tasks.Instance.tasksToSelectFrom[choice];
			PlayerLoop.Command("click Canvas/Tasks/Select task(Clone)/Tasks/Task " + (choice + 1) + "/Accept");
			Assert.Same(task, Tasks.Instance.selectedTask);
			Assert.NotNull(Find("Canvas/Tasks/Task selected(Clone)/Task container"));

			string money = Player.Instance.money.ToString();
			// Do reports exactly the required count. Completion switches Tasks to waiting, pays
			// priceMoney, posts a mailbox message carrying that amount as displayed, and counts
			// toward the task achievement.
			Do(task);
			Assert.Equal(TasksState.WaitingForNewTask, Tasks.Instance.state);
			Assert.Equal((long.Parse(money) + task.priceMoney).ToString(), Player.Instance.money.ToString());
			Assert.Contains(DisplayedAmount.GetDisplayedAmount(task.priceMoney), Player.Instance.mailboxData.messages[0]);
			Assert.Equal(1, Achievements.Instance.data.achievements.First(a => a.type == AchievementType.Task).amount);
			Assert.StartsWith("Nowe zadania za:", Text("Canvas/Tasks/Waiting for a new task(Clone)/Left time"));

			Restart();
			PlayerLoop.Command("click Canvas/Menu/Right menu/Mailbox button");
			// After the restart the mailbox still shows the message as its first entry.
			Assert.Equal(Player.Instance.mailboxData.messages[0], Text("Canvas/Mailbox/Panel container(Clone)/Mask/Content/Message(Clone)/Text"));
			PlayerLoop.Command("click Canvas/Menu/Right menu/Tasks button");
			Assert.Equal(TasksState.WaitingForNewTask, Tasks.Instance.state);
			// Skipping the wait costs 5 crystals, so the total is the 100 seeded plus the task's
			// crystal reward minus 5; three new tasks are then offered.
			PlayerLoop.Command("click Canvas/Tasks/Waiting for a new task(Clone)/Skip");
			Assert.Equal(TasksState.NotSelected, Tasks.Instance.state);
			Assert.Equal(100 + task.priceCrystals - 5, Player.Instance.crystals);
			Assert.Equal(3, Tasks.Instance.tasksToSelectFrom.Count);
		}

		[Fact]
		public void Job22_TheNextDayTheCalendarGivesTheDaysReward()
		{
			// Moving the calendar back one day makes day 1 collectable, so the calendar panel
			// opens on start with day 1 framed.
			PassDays(1);
			Assert.True(PanelManager.Instance.IsPanelVisible(Panel.DailyLogin));
			Assert.True(Find("Canvas/Daily login/Panel container(Clone)/Rewards/Day 1/Frame").activeSelf);
			// The expected gain is read from the reward itself rather than written as a fixed
			// number.
			long reward = DailyLogin.Instance.rewards[0].Money();
			string money = Player.Instance.money.ToString();

			PlayerLoop.Command("click Canvas/Daily login/Panel container(Clone)/Collect");
			Assert.Equal((long.Parse(money) + reward).ToString(), Player.Instance.money.ToString());
			Assert.Equal(RewardState.Collected, DailyLogin.Instance.rewards[0].state);
			// Collecting closes the panel and counts once toward the daily-login achievement.
			// After Restart, day 1 stays collected and nothing more can be collected yet.
			Assert.False(PanelManager.Instance.IsPanelVisible(Panel.DailyLogin));
			Assert.Equal(1, Achievements.Instance.data.achievements.First(a => a.type == AchievementType.DailyLogin).amount);

			Restart();
			Assert.Equal(RewardState.Collected, DailyLogin.Instance.rewards[0].state);
			Assert.False(DailyLogin.Instance.CanRewardBeCollected());
		}

		[Fact]
		public void Job23_BonusesBoughtWithCrystalsOrAnAdChangeEarningsAndTimes()
		{
			PlayerLoop.Command("click Canvas/Menu/Left menu/Bonuses button");
			string content = "Canvas/Bonuses/Panel container(Clone)/Mask/Content/";
			// Bonus 15 costs 10 crystals (100 to 90) and its Buy button is disabled afterwards;
			// with it on, GetBonusToEarningsPrice turns 100 into 200.
			Button(content + "Bonus 15/Buy").onClick.Invoke();
			Assert.Equal(90, Player.Instance.crystals);
			Assert.Equal(200, Bonuses.Instance.GetBonusToEarningsPrice(100));
			Assert.False(Button(content + "Bonus 15/Buy").interactable);
			PlayerLoop.Command("click " + content + "Bonus 1/Buy");
			// Bonus 1 runs the earnings bonus for three hours from now; the 2.99 lower bound
			// allows for time spent since the click.
			Assert.InRange((Bonuses.Instance.timeWhenBonusToEarningsWillFinish - DateTime.UtcNow).TotalHours, 2.99, 3.0);
			Button(content + "Bonus 10/Buy").onClick.Invoke();
			// Bonus 10 sets the construction-time factor to 0.975.
			Assert.Equal(0.975f, Bonuses.Instance.GetReduceConstrucionTime(), 3);
			// Bonus 15's label counting down to 59 minutes shows a one-hour bonus running.
			RunUntil(() => Text(content + "Bonus 15/State/Text", true).StartsWith("59m"));

			Restart();
			// bonuses[14] is the panel's Bonus 15. After Restart its end date is still 59 to 60
			// minutes away, it still can't be bought, and the other two bonuses are still in
			// force.
			Bonus bonus = Bonuses.Instance.bonuses[14];
			Assert.InRange((bonus.endDate - DateTime.UtcNow).TotalMinutes, 59, 60);
			Assert.False(Bonuses.Instance.CanBuy(bonus));
			Assert.Equal(0.975f, Bonuses.Instance.GetReduceConstrucionTime(), 3);
			Assert.True(Bonuses.Instance.BonusToEarningsIsOn());
		}

		[Fact]
		public void Job24_QuickUpgradesAreBoughtPerEraAndThePiggyBankOffersItsCrystals()
		{
			PlayerLoop.Command("click Canvas/Quick upgrades button");
			// The container named 5 shows "Era 1", and the test relies on that layout.
			string era = "Canvas/Quick upgrades/Panel container(Clone)/Scroll rect/Mask/Content/Era container 5(Clone)/";
			Assert.Equal("Era 1", Text(era + "Era"));
			// Upgrade 1 costs 500 money (100000 to 99500) and upgrade 5 costs one crystal (100 to
			// 99). The income multiplier becomes 1.02 and upgrade 1's next price reads 600.
			PlayerLoop.Command("click " + era + "Upgrade 1/Buy");
			PlayerLoop.Command("click " + era + "Upgrade 5/Buy");
			Assert.Equal("99500", Player.Instance.money.ToString());
			Assert.Equal(99, Player.Instance.crystals);
			Assert.Equal(1.02f, QuickUpgrades.Instance.GetUpgrade(QuickUpgradeType.IncomeMultiplier), 3);
			Assert.Equal("UPGRADE\n600 " + Sprites.moneySprite, Text(era + "Upgrade 1/Buy/Text"));
			// After a little over a second the piggy bank holds 2 crystals.
			PlayerLoop.RunFor(1.1f);
			Assert.Equal("2 " + Sprites.crystalsSprite, Text("Canvas/Quick upgrades/Panel container(Clone)/Piggy bank/Text"));

			PlayerLoop.Command("click Canvas/Quick upgrades/Panel container(Clone)/Piggy bank");
			Assert.Equal("2 " + Sprites.crystalsSprite, Text("Canvas/Piggy bank/Panel container(Clone)/Amount of crystals"));
			// Clicking Buy pays nothing here: crystals stay at 99.
			PlayerLoop.Command("click Canvas/Piggy bank/Panel container(Clone)/Buy");
			Assert.Equal(99, Player.Instance.crystals);
			// A paid purchase, which only a test can make.
			Find("Canvas/Piggy bank/Panel container(Clone)/Buy").GetComponent<IAPButton>().onPurchaseComplete.Invoke(new Product(new ProductDefinition("piggybank")));
			// The completed purchase adds the piggy bank's 2 crystals (99 to 101), closes its
			// panel and empties it to 0.
			Assert.Equal(101, Player.Instance.crystals);
			Assert.False(PanelManager.Instance.IsPanelVisible(Panel.PiggyBank));
			Assert.Equal("0 " + Sprites.crystalsSprite, Text("Canvas/Quick upgrades/Panel container(Clone)/Piggy bank/Text"));

			Restart();
			// After Restart the upgrade level, the multiplier, the emptied piggy bank and the
			// crystals are all as they were.
			Assert.Equal(1, QuickUpgrades.Instance.GetUpgradeData(0).level);
			Assert.Equal(1.02f, QuickUpgrades.Instance.GetUpgrade(QuickUpgradeType.IncomeMultiplier), 3);
			Assert.Equal(0, QuickUpgrades.Instance.GetCrystalsReward());
			Assert.Equal(101, Player.Instance.crystals);
		}

		// --- the rules the jobs rest on ---

		[Fact]
		public void AchievementLevelsAreReachedByAddingOrSettingAmountsAndPayTheirLevelsReward()
		{
			// There are 20 achievements, none of them of the Fans type.
			Assert.Equal(20, Achievements.Instance.data.achievements.Count);
			Assert.DoesNotContain(Achievements.Instance.data.achievements, a => a.type == AchievementType.Fans);
			Achievement storehouse = Achievements.GetAchievementsData().achievements.First(a => a.type == AchievementType.Storehouse);
			// With false the amount is set, not added: 7 and then 3 leave 7, which is enough for a
			// reward.
			storehouse.AddOrSetAmount(7, false);
			storehouse.AddOrSetAmount(3, false);
			Assert.Equal(7, storehouse.amount);
			Assert.True(storehouse.rewardCanBeCollected);
			// At the last level, where level equals the number of required amounts, adding 100
			// leaves the amount at 7 and offers no reward.
			storehouse.level = storehouse.amountsRequired.Count;
			storehouse.AddOrSetAmount(100, true);
			Assert.Equal(7, storehouse.amount);
			Assert.False(storehouse.rewardCanBeCollected);

			Achievement tap = Achievements.Instance.data.achievements.First(a => a.type == AchievementType.Tap);
			// 250 taps against a first target of 200: collecting carries 50 into level 1, whose
			// target reads 1K.
			Achievements.Instance.AddAmountToAchievement(250, AchievementType.Tap);
			PlayerLoop.Command("click Canvas/Menu/Right menu/Achievements button");
			PlayerLoop.Command("click Canvas/Achievements/Panel container(Clone)/Scroll rect/Mask/Content/Achievement container(Clone)/Collect");
			Assert.Equal(50, tap.amount);
			Assert.Equal(1, tap.level);
			Assert.Equal("Tapnij 1K razy", tap.GetTarget());
		}

		[Fact]
		public void TasksRewardTheirKindFailWhenGivenUpAndWaitSixHoursForNewOnes()
		{
			// A tap task needing 120 taps completes at 120, not 119; the ProduceCars task's extra
			// argument sets its crystal reward to 7.
			Task tap = new Task(TaskType.Tap, 0, string.Empty, 120, 1200f, 5000);
			Assert.False(tap.WasCompleted(119));
			Assert.True(tap.WasCompleted(120));
			Task cars = new Task(TaskType.ProduceCars, 1, "Compact", 10, 60f, 5000, 7);
			Assert.True(cars.WasCompleted(10));
			Assert.Equal(7, cars.priceCrystals);

			PlayerLoop.Command("click Canvas/Menu/Right menu/Tasks button");
			// Cancelling the first task counts as a failure: a failure message reaches the
			// mailbox, Tasks waits, and new tasks are six hours away.
			PlayerLoop.Command("click Canvas/Tasks/Select task(Clone)/Tasks/Task 1/Accept");
			PlayerLoop.Command("click Canvas/Tasks/Task selected(Clone)/Cancel the task");
			PlayerLoop.Frame();
			Assert.Equal("Niestety, zadanie nie zostało wykonane", Player.Instance.mailboxData.messages[0]);
			Assert.Equal(TasksState.WaitingForNewTask, Tasks.Instance.state);
			Assert.InRange((Tasks.Instance.timeWhenNewTasksWillBeAvailable - Player.DateTimeUtcNow()).TotalHours, 5.99, 6.0);

			Assert.NotNull(Find("Canvas/Tasks/Waiting for a new task(Clone)/Skip"));
			// Reopening the tasks menu during the wait keeps the waiting state; the panel is
			// closed by hand between clicks.
			PanelManager.Instance.TryToClosePanel(Panel.WaitingForNewTask);
			PlayerLoop.Command("click Canvas/Menu/Right menu/Tasks button");
			Assert.Equal(TasksState.WaitingForNewTask, Tasks.Instance.state);
			PanelManager.Instance.TryToClosePanel(Panel.WaitingForNewTask);
			// Moving the saved time one second into the past ends the wait, and the next opening
			// offers a new selection.
			Player.Instance.tasksData.timeWhenNewTasksWillBeAvailable = Player.DateTimeUtcNow().AddSeconds(-1);
			PlayerLoop.Command("click Canvas/Menu/Right menu/Tasks button");
			Assert.Equal(TasksState.NotSelected, Tasks.Instance.state);
			Assert.NotNull(Find("Canvas/Tasks/Select task(Clone)"));
		}

		[Fact]
		public void TheCalendarHasSixDaysFromTheNextEveningAndAMissedDayStartsItAgain()
		{
			DailyLoginReward[] rewards = DailyLogin.Instance.rewards;
			// The evening after the start (23:00 UTC), which may have passed since.
			DateTime evening = rewards[0].nearestTimeWhenPlayerCanCollectReward;
			// The first reward's time is 23:00 UTC, between an hour ago and a day ahead, and the
			// sixth reward's time is exactly five days after it.
			Assert.Equal(TimeSpan.FromHours(23), evening.TimeOfDay);
			Assert.InRange((evening - DateTime.UtcNow).TotalHours, -1, 24);
			Assert.Equal(evening.AddDays(5), rewards[5].nearestTimeWhenPlayerCanCollectReward);
			// Money multipliers per day are 1, 2, 0, 3, 4, 0 and crystals 0, 0, 25, 0, 0, 100, so
			// days 3 and 6 pay crystals instead of money.
			Assert.Equal(new[] { 1, 2, 0, 3, 4, 0 }, rewards.Select(r => r.moneyPrizeMultiplier));
			Assert.Equal(new long[] { 0, 0, 25, 0, 0, 100 }, rewards.Select(r => r.crystalsPrize));

			// Before the first evening the calendar button opens nothing, and scrolling and
			// parking taps stay enabled.
			PlayerLoop.Command("click Canvas/Menu/Right menu/Daily login button");
			Assert.False(PanelManager.Instance.IsAnyPanelVisible());
			Assert.True(CameraSettings.canScroll);
			Assert.True(ParkingProgressbar.canTap);

			// Moving back two days means a day was missed, and the calendar starts over: day 1 can
			// be collected, while day 2 cannot yet and is due in the future.
			PassDays(2);
			Assert.Equal(RewardState.CanCollect, DailyLogin.Instance.rewards[0].state);
			Assert.Equal(RewardState.CantCollectYet, DailyLogin.Instance.rewards[1].state);
			Assert.True(DailyLogin.Instance.rewards[1].nearestTimeWhenPlayerCanCollectReward > DateTime.UtcNow);
		}

		[Fact]
		public void BonusPricesGrowPerLevelAndTimedBonusesLastTheirHours()
		{
			// Three pricing kinds: the faster-selling bonus costs 1 at first and 8 at level 3; the
			// clicks bonus costs 34 at level 2 and is maxed and unbuyable at level 10; the
			// four-hour earnings bonus costs 50.
			Bonus added = Bonuses.Instance.bonuses.First(b => b.title == Bonuses.FASTER_CAR_SELLING_BONUS_KEY);
			Bonus multiplied = Bonuses.Instance.bonuses.First(b => b.title == "Siła kliknięć gracza - do prestiżu");
			Bonus fixedPrice = Bonuses.Instance.bonuses.First(b => b.title == "Bonus do zarobków na 4h");
			Assert.Equal(1, added.GetPrice());
			added.level = 3;
			Assert.Equal(8, added.GetPrice());
			multiplied.level = 2;
			Assert.Equal(34, multiplied.GetPrice());
			multiplied.level = 10;
			Assert.True(multiplied.MaxLevel());
			Assert.False(Bonuses.Instance.CanBuy(multiplied));
			Assert.Equal(50, fixedPrice.GetPrice());

			// GetUnityActionForBuyButton returns the buy handler itself, and invoking it starts
			// the four hours.
			Bonuses.Instance.GetUnityActionForBuyButton(fixedPrice)();
			Assert.InRange((fixedPrice.endDate - DateTime.UtcNow).TotalHours, 3.99, 4.0);
			// GetImprovement maps 0 to 1, 100 to 0.5 and 150 to 0.375.
			Assert.Equal(1f, Bonuses.GetImprovement(0f));
			Assert.Equal(0.5f, Bonuses.GetImprovement(100f));
			Assert.Equal(0.375f, Bonuses.GetImprovement(150f));
		}

		[Fact]
		public void QuickUpgradePricesCompoundForMoneyAddUpForCrystalsAndLevelsOpenEras()
		{
			QuickUpgradeData income = QuickUpgrades.Instance.GetUpgradeData(0);
			QuickUpgradeData crystals = QuickUpgrades.Instance.GetUpgradeData(5);
			// Money prices compound by 1.2 per level (500, 600, 720); crystal prices grow by one
			// per level (1, 2, 3). The income upgrade can't be bought past level 25.
			Assert.Equal(new long[] { 500, 600, 720 }, new[] { 0, 1, 2 }.Select(l => { income.level = l; return income.GetPrice(); }));
			Assert.Equal(new long[] { 1, 2, 3 }, new[] { 0, 1, 2 }.Select(l => { crystals.level = l; return crystals.GetPrice(); }));
			income.level = 25;
			Assert.False(income.CanBuyLevel());

			// Upgrade 1 at level 11 alone brings the era to 2, with 80 upgrades missing for the
			// next; UpgradesInEra gives eras 1 to 10 their sizes.
			QuickUpgrades.Instance.GetUpgradeData(1).level = 11;
			Assert.Equal(2, QuickUpgrades.Instance.GetEra());
			Assert.Equal(80, QuickUpgrades.Instance.missingUpgradesForNextEra);
			Assert.Equal(new[] { 5, 5, 6, 6, 5, 5, 3, 5, 5, 5 }, Enumerable.Range(1, 10).Select(QuickUpgrades.Instance.UpgradesInEra));
		}

		// --- helpers ---

		private static void Do(Task task)
		{
			// n adds all three of the task's counts. car is null when no car has the task's carId.
			int n = task.numberOfCarsToBuild + task.numberOfBuildingsToUpgrade + task.numberOfRequiredTaps;
			CarInformation car = Production.Instance.cars.FirstOrDefault(c => c.id == task.carId);
			for (int i = 0; i < n; i++)
			{
				// Each step reports one event of the task's kind; every type other than Tap and
				// UpgradeBuildings is reported as a built car.
				if (task.type == TaskType.Tap)
					Tasks.Instance.TapWasDone();
				else if (task.type == TaskType.UpgradeBuildings)
					Tasks.Instance.BuidlingWasUpgraded();
				else
					Tasks.Instance.CarWasBuilt(car);
			}
		}

		// The saved calendar is moved back by whole days, as if the player came back that much later.
		private void PassDays(int days)
		{
			// The game is paused before its saved calendar is read and edited; the edited save is
			// then reloaded and the game rebuilt from it.
			PlayerLoop.Command("pause");
			// The stored value is XOR-decrypted, unwrapped from a JSON string, then parsed as
			// DailyLoginData, the same layers SaveDataTests round-trips.
			DailyLoginData data = JsonConvert.DeserializeObject<DailyLoginData>(JsonConvert.DeserializeObject<string>(XORCipher.Decrypt(PlayerPrefs.GetString("savegame dailyLogin"))));
			foreach (DailyLoginReward reward in data.rewards)
			{
				// Moving every date back by days makes the game see that many days as passed.
				reward.nearestTimeWhenPlayerCanCollectReward = reward.nearestTimeWhenPlayerCanCollectReward.AddDays(-days);
			}
			Save("dailyLogin", JsonConvert.SerializeObject(data));
			PlayerPrefs.Reload();
			StartGame();
		}

		private static GameObject Find(string path)
		{
			return PlayerLoop.ResolvePath(path);
		}

		private static Button Button(string path)
		{
			return Find(path).GetComponent<Button>();
		}
	}
}
