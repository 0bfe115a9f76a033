/*
 * Works out what the player earned while the game was closed or paused and hands the result to the
 * offline income panel. On start it hides a set of objects, waits one frame, and takes the offline
 * seconds from a resume in the same session or else from the save. It then offers short builds and
 * upgrades for instant completion and, once more than 30 seconds are pending, adds income and
 * research points to persisted player data and shows the panel. The static pause counter carries a
 * resume time across the reload of the "Game" scene, so OnApplicationPause must run before
 * StartInNextFrame reads it. OnIncomePanelWasClosed clears the pending totals.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using Assets.Scripts.Production_line.OfflineIncome;

public class OfflineIncomeManager : Singleton<OfflineIncomeManager>
{
	/// <summary>
	/// Hidden in Start and shown again when offline handling finishes, on either branch.
	/// </summary>
	public List<GameObject> hiddenGameObjects;
	private DateTime lostFocusTime = DateTime.UtcNow;
	/// <summary>
	/// Static so it survives the scene reload started in OnApplicationPause; StartInNextFrame reads
	/// it and resets it to zero.
	/// </summary>
	private static int secondWhenPuaseReturn;

	public int lastSecondsOffline { get; private set; }
	private int secondsOffline;
	private int bonusToEarning;
	private long totalEarningInSeconds;
	private int bonusToEarningsTime;
	private ulong income;
	private bool wasIncomePanelShown;
	private OfflineIncomeManagerData offlineIncomeManagerData;

	public static int timeScale = 1;

	/// <summary>
	/// Time scale for pricing instant completion; absences of at least this many seconds skip that
	/// pass.
	/// </summary>
	private const float instantEndTime = 743.7f;
	private const float instantBuildingOrUpgradingPrice = 2.5f;
	private const int minimalOfflineSecondsToShowIncome = 30;
	private const int additionalSecond = 1;
	private const int trainingTimeDivider = 1000;
	private const float trainingSpeedFactor = 3.3614018f;

	private void Start()
	{
		offlineIncomeManagerData = Singleton<Player>.Instance.offlineIncomeManagerData;
		foreach (GameObject go in hiddenGameObjects)
		{
			Singleton<ShowHideGameObject>.Instance.HideGameObject(go);
		}
		StartCoroutine(StartInNextFrame());
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		if(pauseStatus)
		{
			lostFocusTime = DateTime.UtcNow;
		}
		else
		{
			// Whole seconds spent paused, rounded by Convert.ToInt32.
			secondWhenPuaseReturn = System.Convert.ToInt32((DateTime.UtcNow - lostFocusTime).TotalSeconds);

			// A resume reloads the scene only after more than 30 seconds, when no ad was just
			// shown and the panel is not already open, so Start runs again with this value;
			// otherwise zero is stored so the next start ignores it.
			if(secondWhenPuaseReturn > minimalOfflineSecondsToShowIncome && !Ads.Instance.WasAdJustShown() && !PanelManager.Instance.IsPanelVisible(Panel.OfflineIncome))
			{
				Loading.Instance.ShowSceneLoadingPanel();
				StartCoroutine(LoadGameSceneInNextFrame());
			}
			else
			{
				secondWhenPuaseReturn = 0;
			}
		}
	}

	IEnumerator LoadGameSceneInNextFrame()
	{
		// One frame lets the loading panel draw before the blocking LoadScene call.
		yield return null;
		
		timeScale = 1;
		SceneManager.LoadScene("Game");
	}

	IEnumerator StartInNextFrame()
	{
		yield return null;
		// A resume value takes priority over the saved offline time; negative saved times clamp to
		// zero.
		secondsOffline = secondWhenPuaseReturn > 0 ? secondWhenPuaseReturn : System.Math.Max(0, Singleton<SaveGame>.Instance.GetOfflineTime());
		lastSecondsOffline = secondsOffline;

		bonusToEarningsTime = System.Math.Max(0, Singleton<SaveGame>.Instance.GetBonusToEarningsTime());
		secondWhenPuaseReturn = 0;

		AddOfflineTimeInSpeedUpForBuildings();

		SaveGame.canSaveSavedAt = true;

		// Seconds left uncollected from an earlier session count toward the threshold, so pending
		// income is shown again even after a short absence.
		if ((secondsOffline + offlineIncomeManagerData.secondOfflineForNotCollectedIncome) > minimalOfflineSecondsToShowIncome)
		{
			Singleton<Sounds>.Instance.PlaySound(SoundName.OfflineIncomeCounting);
			int previousNotCollectedSeconds = offlineIncomeManagerData.secondOfflineForNotCollectedIncome;
			offlineIncomeManagerData.secondOfflineForNotCollectedIncome += secondsOffline;
			Singleton<Player>.Instance.SaveOfflineIncomeManager(offlineIncomeManagerData);
			Singleton<OfflineIncomePanel>.Instance.ShowPanel(offlineIncomeManagerData.secondOfflineForNotCollectedIncome);
			int maxOfflineTime = RawMaterials.Instance.GetMaxOfflineTime();
			// Only the new part of the capped window earns. Example: cap 3600, 3000 already
			// pending, 1000 new gives min(4000,3600) - min(3000,3600) = 600 seconds.
			int earningsSeconds = System.Math.Min(offlineIncomeManagerData.secondOfflineForNotCollectedIncome, maxOfflineTime) - System.Math.Min(previousNotCollectedSeconds, maxOfflineTime);
			ulong income = GetOfflineIncome(earningsSeconds);
			int researchPoints = Scientists.Instance.GetAndAddPointsInOfflineTime(earningsSeconds);
			// Research points go in as the bonus argument and worker wages as zero.
			OnOfflineIncomeWasCalculated(income, 0, researchPoints);
			foreach (GameObject go in hiddenGameObjects)
			{
				Singleton<ShowHideGameObject>.Instance.ShowGameObject(go);
			}
		}
		else
		{
			foreach (GameObject go in hiddenGameObjects)
			{
				Singleton<ShowHideGameObject>.Instance.ShowGameObject(go);
			}
			EventManager.TriggerEvent("offlineIncomePanelWasClosedOrNotShown");
		}
	}

	public void OnIncomePanelWasClosed()
	{
		offlineIncomeManagerData.notCollectedIncome = 0;
		offlineIncomeManagerData.secondOfflineForNotCollectedIncome = 0;
		Singleton<Player>.Instance.SaveOfflineIncomeManager(offlineIncomeManagerData);
	}

	/// <summary>
	/// A build or upgrade that would have finished during the absence is offered at timeLeft /
	/// 743.7 * 2.5, so 297.48 seconds left costs 1.0; the duration passed is the remaining time
	/// rounded plus one second.
	/// </summary>
	void AddOfflineTimeInSpeedUpForBuildings()
	{
		if(secondsOffline < instantEndTime)
		{
			foreach (Stand stand in ProductionController.Instance.stands)
			{
				float buildingTimeLeft = stand.BuildingTimeLeft();
				if(buildingTimeLeft < secondsOffline)
				{
					StartCoroutine(stand.TryToAddOfflineTimeForBuilding(buildingTimeLeft / instantEndTime * instantBuildingOrUpgradingPrice, System.Convert.ToInt32(buildingTimeLeft) + 1));
				}

				float upgradingTimeLeft = stand.UpgradingTimeLeft();
				if(upgradingTimeLeft < secondsOffline)
				{
					StartCoroutine(stand.TryToAddOfflineTimeForUpgrading(upgradingTimeLeft / instantEndTime * instantBuildingOrUpgradingPrice, System.Convert.ToInt32(upgradingTimeLeft) + 1));
				}
			}

			float storehouseUpgradingTimeLeft = Storehouse.Instance.UpgradingTimeLeft();
			if(storehouseUpgradingTimeLeft < secondsOffline)
			{
				StartCoroutine(Storehouse.Instance.TryToAddOfflineTimeForUpgrading(storehouseUpgradingTimeLeft / instantEndTime * instantBuildingOrUpgradingPrice, System.Convert.ToInt32(storehouseUpgradingTimeLeft) + 1));
			}

			float parkingUpgradingTimeLeft = Parking.Instance.UpgradingTimeLeft();
			if(parkingUpgradingTimeLeft < secondsOffline)
			{
				StartCoroutine(Parking.Instance.TryToAddOfflineTimeForUpgrading(parkingUpgradingTimeLeft / instantEndTime * instantBuildingOrUpgradingPrice, System.Convert.ToInt32(parkingUpgradingTimeLeft) + 1));
			}
		}
	}

	/// <summary>
	/// Detaches the worker and waits trainingTimeLeft / (1000 / 3.3614018), about one second per
	/// 297.5 seconds of training but never under 2.5 seconds, then reattaches the worker and
	/// restarts its work.
	/// </summary>
	IEnumerator SimulateWorkerTraining(double trainingTimeLeft, Stand stand)
	{
		Worker worker = stand.worker;
		stand.NoWorker();
		yield return new WaitForSeconds(Mathf.Max((float)trainingTimeLeft / (trainingTimeDivider / trainingSpeedFactor), instantBuildingOrUpgradingPrice));
		stand.worker = worker;
		stand.TryToStartWorkOfWorker();
	}

	/// <summary>
	/// Remaining training measured from the moment the player left, i.e. now minus offlineSeconds;
	/// negative when training had already ended.
	/// </summary>
	private double TrainingTimeLeft(Worker worker, int offlineSeconds)
	{
		DateTime shiftedNow = DateTime.UtcNow - new TimeSpan(0, 0, offlineSeconds);
		return (worker.trainingInformation.endDate - shiftedNow).TotalSeconds;
	}

	/// <summary>
	/// Offline seconds divided by 3 × taps feature × stand count, times the selling price of an
	/// average car. Example: taps 2 and 5 stands give 30; 600 seconds at price 1000 yields 20000.
	/// </summary>
	private ulong GetOfflineIncome(int offlineSeconds)
	{
		CarInformation carInformation = Singleton<Production>.Instance.currentlyManufacturedCar;
		int carFeatureHelper = carInformation.features[CarParams.Taps] * ProductionController.Instance.numberOfStands;
		int carHelper = 3 * carFeatureHelper;
		// Midpoint of the price range, rounded down by integer division.
		long averageCarValue = (carInformation.MinPrice() + carInformation.MaxPrice()) / 2; //Min - Max
		averageCarValue = CarSeller.Instance.GetCarOrSubassemblyPrice(averageCarValue);
		return System.Convert.ToUInt64((float)offlineSeconds / (float)carHelper * averageCarValue);
	}

	/// <summary>
	/// Acts once per manager instance. Adds the new income to any income not yet collected and
	/// saves it, fills the panel, then passes the offline seconds to builds, upgrades, powerups,
	/// the player and worker training.
	/// </summary>
	public void OnOfflineIncomeWasCalculated(ulong _income, ulong _wagesForWorkers, int _bonusToEarning)
	{
		if (!wasIncomePanelShown)
		{
			wasIncomePanelShown = true;
			ulong totalIncome = _income + income + offlineIncomeManagerData.notCollectedIncome;
			offlineIncomeManagerData.notCollectedIncome = totalIncome;
			Singleton<Player>.Instance.SaveOfflineIncomeManager(offlineIncomeManagerData);
			Singleton<OfflineIncomePanel>.Instance.SetIncomeAndWorkerWages(totalIncome, _wagesForWorkers, _bonusToEarning);

			secondsOffline += bonusToEarning;

			foreach (Stand stand in ProductionController.Instance.stands)
			{

				// Zero price: the whole offline time is applied free, after the priced offers made
				// earlier for short absences.
				StartCoroutine(stand.TryToAddOfflineTimeForBuilding(0, secondsOffline));
				StartCoroutine(stand.TryToAddOfflineTimeForUpgrading(0, secondsOffline));
			}
			StartCoroutine(Storehouse.Instance.TryToAddOfflineTimeForUpgrading(0, secondsOffline));
			StartCoroutine(Parking.Instance.TryToAddOfflineTimeForUpgrading(0, secondsOffline));
		
			PowerupBonuses.Instance.AddOfflineTime(secondsOffline);
			Singleton<Player>.Instance.AddOflineTime(secondsOffline);
			StartCoroutine(HumanResources.Instance.AddAvailableTrainingToWorkers(0));
		}
	}
}
