/*
 * Keeps the factory's workers in static data taken from the player save one frame after Start:
 * offers for each stand and the maintenance person, employed workers, and training in progress.
 * Hiring, dismissal and each training start or finish save the data, then ask the stand or
 * MaintenancePerson to swap in the right worker. A coroutine wakes every 60 seconds to pay wages
 * and add training points for whole days of game time passed. Training coroutines poll the device
 * clock until each end date.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// The workers of the factory: offers of the recruitment department, employment on stands, training, wages.
/// Training runs on the device clock (as OfflineIncomeManager reads it); wages and new training points come with each day of game time (Player.dateTime).
/// </summary>
public class HumanResources : Singleton<HumanResources>
{
	/// <summary>
	/// Null until StartInNextFrame assigns Player's humanResourcesData to it, so any member that
	/// reads it earlier throws NullReferenceException.
	/// </summary>
	public static HumanResourcesData data;

	[HideInInspector]
	public string selectedStandName;

	public int hiringWorkerPriceInCrystals = 10;
	public int replaceWorkersPriceInCrystals = 5;
	public int maxTrainingCharacteristicsValue = 20;
	public float updateUIFrequency = 1f;

	private const string MAINTENANCE_PERSON = "Konserwator";
	private const float hoursToNewWorkerOffers = 6f;
	private const float baseTrainingTimeInSeconds = 300f;
	private const int characteristicAddedByTraining = 2;
	private const int skipTrainingPriceInCrystals = 5;
	private const int minWages = 100;
	private const int maxWagesExclusive = 201;
	private const float workersUpdateFrequency = 60f;

	/// <summary>
	/// Pool for GetRandomName; each pick is independent, so names can repeat.
	/// </summary>
	private readonly string[] names =
	{
		"Adam", "Bartek", "Celina", "Dawid", "Ewa", "Filip", "Grzegorz", "Hanna", "Igor", "Julia",
		"Kamil", "Lena", "Marek", "Natalia", "Oskar", "Piotr", "Roman", "Sylwia", "Tomasz", "Wiktor", "Zofia"
	};

	private void Start()
	{
		StartCoroutine(StartInNextFrame());
	}

	/// <summary>
	/// The stands and the save game are ready one frame after the start.
	/// </summary>
	private IEnumerator StartInNextFrame()
	{
		yield return null;

		data = Singleton<Player>.Instance.humanResourcesData;
		foreach (Stand stand in Singleton<ProductionController>.Instance.stands)
			stand.ResetWorker();
		Singleton<MaintenancePerson>.Instance.TryToReplaceWorker();

		// Training saved as in progress resumes here; one whose end date has already passed
		// finishes at once, on the coroutine's first check.
		foreach (Worker worker in data.employedWorkers.Where(worker => worker.trains))
			StartCoroutine(FinishTrainingWhenTimeIsUp(worker));

		StartCoroutine(UpdateWorkers());
	}

	/// <summary>
	/// Yielding an IEnumerator runs it as a nested coroutine and waits, so wages are settled before
	/// training points and only then does the next 60-second wait start.
	/// </summary>
	private IEnumerator UpdateWorkers()
	{
		while (true)
		{
			yield return new WaitForSeconds(workersUpdateFrequency);
			yield return PayToWorkers(0);
			yield return AddAvailableTrainingToWorkers(0);
		}
	}

	public static void Save()
	{
		Player.SaveHumanResources();
	}

	public void Show()
	{
		Singleton<AllWorkersPanel>.Instance.ShowPanel(true);
	}

	#region Recruitment

	public void RecruitmentDepartment(string standId)
	{
		selectedStandName = standId;
		Singleton<PanelManager>.Instance.TryToClosePanel(Panel.AllWorkers);
		Singleton<RecruitmentDepartmentPanel>.Instance.ShowPanel(GetWorkersForStand());
	}

	public List<Worker> GetWorkersForStand()
	{
		// Offers are regenerated only when the selected stand has none, and NewNotEmployedWorkers
		// then replaces the offers of every stand, not just this one.
		if (!data.notEmployedWorkers.Any(worker => worker.workInformation.standName == selectedStandName))
			NewNotEmployedWorkers();

		return data.notEmployedWorkers.Where(worker => worker.workInformation.standName == selectedStandName).ToList();
	}

	/// <summary>
	/// New offers for every stand and for the maintenance person; the last offer of each is a worker hired for crystals.
	/// </summary>
	public void NewNotEmployedWorkers()
	{
		// E.g. with 3 per stand, indexes 0 and 1 are ordinary and index 2 is a crystal hire; with
		// 0 nothing is added.
		int workersForStand = Singleton<RecruitmentDepartmentPanel>.Instance.workers;
		List<string> standNames = Singleton<ProductionController>.Instance.stands.Select(stand => stand.standName).ToList();
		standNames.Add(MAINTENANCE_PERSON);

		data.notEmployedWorkers.Clear();
		foreach (string standName in standNames)
		{
			for (int i = 0; i < workersForStand; i++)
				data.notEmployedWorkers.Add(new Worker(standName, i == workersForStand - 1));
		}

		// The refresh time is on the device clock, while wages and training points count game
		// time.
		data.timeWhenNewWorkerOffersWillAppear = DateTime.UtcNow.AddHours(hoursToNewWorkerOffers);
		Save();
	}

	public IEnumerator ReplaceWorkers(float delay)
	{
		yield return new WaitForSeconds(delay);

		// After the delay, offers are regenerated only if the six-hour refresh time has passed.
		if (DateTime.UtcNow >= data.timeWhenNewWorkerOffersWillAppear)
			ReplaceWorkersAdvertisement();
	}

	public void ReplaceWorkersAdvertisement()
	{
		NewNotEmployedWorkers();
		Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.RecruitmentDepartment);
	}

	public void ReplaceWorkersCrystals()
	{
		// Offers change only when the crystals were actually taken.
		if (Player.SubtractCrystals(replaceWorkersPriceInCrystals))
			ReplaceWorkersAdvertisement();
	}

	#endregion

	#region Employment

	public Worker WorkerWasEmployedOnStand(string standId)
	{
		return data.employedWorkers.FirstOrDefault(worker => worker.workInformation.standName == standId);
	}

	public Worker GetWorker(Stand stand)
	{
		return WorkerWasEmployedOnStand(stand.standName);
	}

	public bool MaintenancePersonIsHired()
	{
		return WorkerWasEmployedOnStand(MAINTENANCE_PERSON) != null;
	}

	/// <summary>
	/// The hired offer is replaced by a new one of the same kind, so the department keeps its number of offers.
	/// </summary>
	public void EmployWorker(Worker worker)
	{
		// A crystal hire stops here if SubtractCrystals fails; ordinary offers cost nothing.
		if (worker.hiredByPayingCrystals && !Player.SubtractCrystals(hiringWorkerPriceInCrystals))
			return;

		string standName = worker.workInformation.standName;
		// The replacement keeps the hired offer's index, so offer order is kept; a worker not
		// found in the list is still employed, without a replacement.
		int offerIndex = data.notEmployedWorkers.IndexOf(worker);
		if (offerIndex != -1)
			data.notEmployedWorkers[offerIndex] = new Worker(standName, worker.hiredByPayingCrystals);

		Employ(worker);
		Singleton<Achievements>.Instance.AddAmountToAchievement(1, AchievementType.EmployWorker);
	}

	/// <summary>
	/// Building the final stand brings its worker with it.
	/// </summary>
	public void EmployWorkerOnStand(int standNumber, bool isFinalStand)
	{
		Stand stand = Singleton<ProductionController>.Instance.GetStand(standNumber);
		// Skips stands that are not final and stands that already have a worker, so an existing
		// hire is never replaced.
		if (!isFinalStand || GetWorker(stand) != null)
			return;

		Employ(new Worker(stand.standName, false));
	}

	private void Employ(Worker worker)
	{
		// One worker per stand name: the current holder is removed without the dismissal
		// achievement.
		Worker previousWorker = WorkerWasEmployedOnStand(worker.workInformation.standName);
		if (previousWorker != null)
			data.employedWorkers.Remove(previousWorker);

		// All three dates use game time, so wages and training points count whole game days from
		// hiring.
		DateTime now = Singleton<Player>.Instance.dateTime;
		worker.dates.dateOfEmployment = now;
		worker.dates.dateOfReceiptOfSalary = now;
		worker.dates.dateOfReceiptOfAvailableTraining = now;
		data.employedWorkers.Add(worker);
		Save();

		ReplaceWorkerOnItsPlace(worker);
	}

	public void DismissWorker(Worker worker)
	{
		// Dismissing a worker mid-training leaves the training unfinished, because FinishTraining
		// ignores workers no longer in employedWorkers.
		data.employedWorkers.Remove(worker);
		Save();

		ReplaceWorkerOnItsPlace(worker);
		Singleton<Achievements>.Instance.AddAmountToAchievement(1, AchievementType.DismissWorker);
	}

	private void ReplaceWorkerOnItsPlace(Worker worker)
	{
		if (worker.IsMaintenancePerson())
			Singleton<MaintenancePerson>.Instance.TryToReplaceWorker();
		else
			Singleton<ProductionController>.Instance.GetStand(worker.workInformation.standName).ReplaceWorker();
	}

	#endregion

	#region New worker

	public string GetRandomName()
	{
		return names[Random.Range(0, names.Length)];
	}

	public Perks GetPerk(bool hiredByPayingCrystals)
	{
		// Crystal hires can roll Outstanding but never Loyalty or Retiree; each listed perk is
		// equally likely, e.g. 1 in 4 for a crystal hire.
		Perks[] perks = hiredByPayingCrystals
			? new[] { Perks.Speed, Perks.Strength, Perks.Accuracy, Perks.Outstanding }
			: new[] { Perks.Speed, Perks.Strength, Perks.Accuracy, Perks.Loyalty, Perks.Retiree };
		return perks[Random.Range(0, perks.Length)];
	}

	public int GetAvailableTraining(bool hiredByPayingCrystals)
	{
		return hiredByPayingCrystals ? 3 : 1;
	}

	public int GetWages()
	{
		// Integer Random.Range excludes the maximum, so wages are 100 to 200 inclusive.
		return Random.Range(minWages, maxWagesExclusive);
	}

	#endregion

	#region Work

	/// <summary>
	/// Seconds of one piece of work: a faster worker needs down to half of the default time, and the "faster workers" bonus shortens it further.
	/// </summary>
	public float GetTimeOfFinishingSingleWork(Worker worker)
	{
		float speed = worker == null ? 0f : worker.characteristics.speed;
		// E.g. speed 10 with maximum 20 gives 1 - 10 / 40 = 0.75 of the default time; speed 20
		// gives 0.5, and a null worker gets the full default.
		float time = Stand.defaultTimeOfFinishingSingleWork * (1f - speed / (2f * maxTrainingCharacteristicsValue));
		return time * Singleton<Bonuses>.Instance.GetFasterWorkersMultiplier();
	}

	public IEnumerator PayToWorkers(int offlineSeconds)
	{
		yield return null;

		DateTime now = GetGameTime(offlineSeconds);
		long wages = 0;
		foreach (Worker worker in data.employedWorkers)
		{
			// Only whole game days count, and the payday moves by that many, so a remainder
			// carries: 2.7 days pays 2 and keeps 0.7 toward the next.
			int days = (int)(now - worker.dates.dateOfReceiptOfSalary).TotalDays;
			if (days <= 0)
				continue;

			// Casting before multiplying keeps the product in long.
			wages += (long)worker.Wages() * days;
			worker.dates.dateOfReceiptOfSalary = worker.dates.dateOfReceiptOfSalary.AddDays(days);
		}

		// No money is taken and nothing is recorded or saved when nobody is due a day's wages.
		if (wages == 0)
			yield break;

		Player.SubtractMoney(wages);
		Singleton<Achievements>.Instance.AddAmountToAchievement(wages, AchievementType.Salary);
		Save();
	}

	public IEnumerator AddAvailableTrainingToWorkers(int offlineSeconds)
	{
		yield return null;

		DateTime now = GetGameTime(offlineSeconds);
		bool trainingWasAdded = false;
		// The maintenance person gets no daily points here, although
		// AddAvailableTrainingForAllWorkers does include them.
		foreach (Worker worker in data.employedWorkers.Where(worker => !worker.IsMaintenancePerson()))
		{
			int days = (int)(now - worker.dates.dateOfReceiptOfAvailableTraining).TotalDays;
			if (days <= 0)
				continue;

			worker.availableTraining += days;
			worker.dates.dateOfReceiptOfAvailableTraining = worker.dates.dateOfReceiptOfAvailableTraining.AddDays(days);
			trainingWasAdded = true;
		}

		if (!trainingWasAdded)
			yield break;

		Save();
		Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.AllWorkers);
		Singleton<Tutorial>.Instance.TryToShow(TutorialStep.TrainingOfWorker);
	}

	public void AddAvailableTrainingForAllWorkers(int amount)
	{
		foreach (Worker worker in data.employedWorkers)
			worker.availableTraining += amount;

		Save();
		Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.AllWorkers);
	}

	private DateTime GetGameTime(int offlineSeconds)
	{
		// Offline seconds are scaled by acceleration, e.g. 3600 seconds at acceleration 24 add
		// 86400 seconds, one game day.
		return Singleton<Player>.Instance.dateTime.AddSeconds(offlineSeconds * Singleton<Player>.Instance.acceleration);
	}

	public bool WorkersCantBeTrained()
	{
		// Also true when nobody is employed.
		return !data.employedWorkers.Any(worker => !worker.IsMaintenancePerson() && worker.CanTrain());
	}

	#endregion

	#region Training

	public float GetTrainingTime(int amountOfTrainingCompleted)
	{
		// Grows linearly: 300 seconds for the first training, 600 for the second, 900 for the
		// third.
		return baseTrainingTimeInSeconds * (amountOfTrainingCompleted + 1);
	}

	public float GetTrainingTimeLeft(Worker worker)
	{
		// Device-clock difference clamped at zero, so an end date in the past reads 0.
		return Mathf.Max(0f, (float)(worker.trainingInformation.endDate - DateTime.UtcNow).TotalSeconds);
	}

	public int GetSkipTrainingPriceInCrystals(int amountOfTrainingCompleted)
	{
		// 5 crystals for the first training, 10 for the second; SkipTrainingCrystals charges
		// TrainingPanel.crystalsForSkip rather than calling this.
		return skipTrainingPriceInCrystals * (amountOfTrainingCompleted + 1);
	}

	/// <summary>
	/// Each characteristic still below its maximum may be trained; at least one is.
	/// </summary>
	public void StartTraining(Worker worker)
	{
		// Ignores a worker who is already training, has no training points, or is refused by
		// CanTrain.
		if (worker.trains || worker.availableTraining <= 0 || !worker.CanTrain())
			return;

		List<int> trainable = new List<int>();
		// Indexes 0, 1 and 2 stand for accuracy, speed and strength in the lists below.
		if (worker.characteristics.accuracy < worker.characteristics.maxAccuracy) trainable.Add(0);
		if (worker.characteristics.speed < worker.characteristics.maxSpeed) trainable.Add(1);
		if (worker.characteristics.strength < worker.characteristics.maxStrength) trainable.Add(2);
		// Each trainable characteristic is kept on a coin flip, and if every flip fails one is
		// drawn at random, e.g. with only speed below its maximum, speed is always trained.
		List<int> trained = trainable.Where(characteristic => Random.Range(0, 2) == 0).ToList();
		if (trained.Count == 0)
			trained.Add(trainable[Random.Range(0, trainable.Count)]);

		worker.availableTraining--;
		worker.trains = true;
		worker.trainingInformation.startDate = DateTime.UtcNow;
		// The end date is fixed on the device clock, so time passes while the game is closed and
		// the restart resumes the countdown.
		worker.trainingInformation.endDate = DateTime.UtcNow.AddSeconds(GetTrainingTime(worker.trainingInformation.amountOfTrainingCompleted));
		worker.trainingInformation.trainingEffects = new TrainingEffects
		{
			willAccuracyIncrease = trained.Contains(0),
			willSpeedIncrease = trained.Contains(1),
			willStrengthIncrease = trained.Contains(2),
			willWagesIncrease = worker.Perk != Perks.Loyalty
		};
		Save();

		ReplaceWorkerOnItsPlace(worker);
		// The coroutine may outlive a skip; the trains check in FinishTraining then turns its
		// final call into a no-op.
		StartCoroutine(FinishTrainingWhenTimeIsUp(worker));
		RefreshPanelsOfWorker();
	}

	public void SkipTrainingCrystals(Worker worker)
	{
		if (Player.SubtractCrystals(Singleton<TrainingPanel>.Instance.crystalsForSkip))
			FinishTraining(worker);
	}

	public void SkipTrainingWatchAd(Worker worker)
	{
		FinishTraining(worker);
	}

	private IEnumerator FinishTrainingWhenTimeIsUp(Worker worker)
	{
		// Stops early when a skip has cleared trains; polling every updateUIFrequency seconds
		// means finishing can trail the end date by up to that long.
		while (worker.trains && GetTrainingTimeLeft(worker) > 0f)
			yield return new WaitForSeconds(updateUIFrequency);

		FinishTraining(worker);
	}

	private void FinishTraining(Worker worker)
	{
		// Prevents a second finish and any effect on a worker dismissed mid-training.
		if (!worker.trains || !data.employedWorkers.Contains(worker))
			return;

		TrainingEffects effects = worker.trainingInformation.trainingEffects;
		if (effects.willAccuracyIncrease)
			worker.characteristics.accuracy = Mathf.Min(worker.characteristics.accuracy + characteristicAddedByTraining, worker.characteristics.maxAccuracy);
		if (effects.willSpeedIncrease)
			worker.characteristics.speed = Mathf.Min(worker.characteristics.speed + characteristicAddedByTraining, worker.characteristics.maxSpeed);
		if (effects.willStrengthIncrease)
			worker.characteristics.strength = Mathf.Min(worker.characteristics.strength + characteristicAddedByTraining, worker.characteristics.maxStrength);

		// The completed count raises the next training's time and skip price.
		worker.trainingInformation.amountOfTrainingCompleted++;
		worker.trains = false;
		Save();

		ReplaceWorkerOnItsPlace(worker);
		RefreshPanelsOfWorker();
		Singleton<Tasks>.Instance.WorkerWasTrained();
		Singleton<Achievements>.Instance.AddAmountToAchievement(1, AchievementType.TrainingOfWorker);
		if (worker.Perk == Perks.Outstanding && worker.IsIdeal())
			Singleton<Achievements>.Instance.AddAmountToAchievement(1, AchievementType.IdealWorker);
	}

	private void RefreshPanelsOfWorker()
	{
		Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.Training);
		Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.AllWorkers);
	}

	#endregion

	#region Texts and sprites

	public Sprite GetWorkerSprite(Worker worker)
	{
		// A sprite must exist under Resources at Sprites/Workers, named after the maintenance key
		// or the perk enum name.
		return Resources.Load<Sprite>("Sprites/Workers/" + (worker.IsMaintenancePerson() ? MAINTENANCE_PERSON : worker.Perk.ToString()));
	}

	public string GetTrainingInformation(Worker worker)
	{
		return LocalizationManager.GetTextTranslation("Dostępne szkolenia:") + " " + worker.availableTraining;
	}

	public string GetPerkInformation(Worker worker)
	{
		return LocalizationManager.GetTextTranslation("Cecha:") + " " + LocalizationManager.GetTextTranslation(GetPerkName(worker.Perk));
	}

	private string GetPerkName(Perks perk)
	{
		// Returns localization keys; Speed and any unlisted perk fall through to the default key.
		switch (perk)
		{
			case Perks.Strength:
				return "Siła";
			case Perks.Accuracy:
				return "Dokładność";
			case Perks.Loyalty:
				return "Lojalność";
			case Perks.Outstanding:
				return "Wybitny";
			case Perks.Retiree:
				return "Emeryt";
			default:
				return "Szybkość";
		}
	}

	public string GetWagesInformation(Worker worker, bool withLabel)
	{
		string wages = DisplayedAmount.GetDisplayedAmount(worker.Wages()) + " " + Sprites.moneySprite;
		// With the label the translated caption comes first; without it only the amount and the
		// money sprite are returned.
		return withLabel ? LocalizationManager.GetTextTranslation("Wynagrodzenie:") + " " + wages : wages;
	}

	public string GetTrainingText(float trainingTimeLeft)
	{
		return LocalizationManager.GetTextTranslation("Szkolenie:") + " " + DisplayedLeftTime.WithoutSquareBrackets(trainingTimeLeft);
	}

	#endregion
}
