/*
 * Runs one stand of a production line. It handles timed building and upgrading, which are ticked,
 * saved and fast-forwarded by offline time. It also handles production of the subassembly at the
 * stand, advanced by taps or by an assigned worker, and hands finished subassemblies along the
 * line. SubassemblyArrived puts a subassembly on the stand and sets its tap target. Tap
 * accumulates progress until OnTapUpdate calls ProductionWasCompleted, and a worker or
 * ContinueWorkOfProductionLine clears the stand and wakes its neighbours. Persistent progress
 * lives in data, which is saved through Player.SaveStand. Neighbours are found by number through
 * ProductionController.
 */
using Assets.Scripts.Production_line.OfflineIncome;
using System;
using System.Collections;
using UnityEngine;

public partial class Stand : MonoBehaviour
{
	/// <summary>
	/// Position of the stand in the line. Stand 0 gets special handling, and IsFinalStand compares
	/// this value with ProductionController.numberOfStands.
	/// </summary>
	public int number;
	public string standName;
	public string description;
	public float buildingTimeInSeconds;
	public int buildingPrice;
	public static readonly int startDurabilityMin = 15;
	public int durabilityMinAddedAfterUpgrade;
	public int clicksToRepair;
	public int accuracyAddedAfterUpgrade;
	public StandAppearance appearance;

	[HideInInspector] public StandData data;
	[HideInInspector] public Subassembly subassembly;
	/// <summary>
	/// Recomputed by SetMaterialsRequiredToBuildSubassembly. It is subtracted from the stand's
	/// stock when a subassembly arrives and passed to GetRawMaterials when a worker fixes a spot.
	/// </summary>
	[HideInInspector] public int materialsRequiredToBuildSubassembly;
	[HideInInspector] public Worker worker;
	[HideInInspector] public int durablityMinMaximumValue;
	[HideInInspector] public int skipCrystalsMaxPrice;
	[HideInInspector] public PayButton payButton;
	[HideInInspector] public long upgradingPrice;
	[HideInInspector] public bool tapByPlayerStarted;
	public const float defaultTimeOfFinishingSingleWork = 3.0f;

	float additionalProductionTaps = 0;
	const float productionBarMinimumTaps = 0.05f; //taps
	int repairClicks;
	bool tapDoneByPlayer;
	bool tapDoingByPlayer;
	const int materialsRequiredToRepair = 1;
	/// <summary>
	/// Car whose resource features set the material cost. Tap also reads its MinPrice for tap bonus
	/// income.
	/// </summary>
	CarInformation spriteOfSubassembly;
	bool buildingTimeAdded, upgradingTimeAdded, skipBuildingTimeAdd;
	/// <summary>
	/// When the stand is not in the state being fast-forwarded, each frame of an offline loop burns
	/// this much time. For example, 5 s of leftover offline time at a 0.5 s interval lasts 10
	/// frames.
	/// </summary>
	const float updatesDelay = Constants.TickInterval; //offline time used up by one update of a stand that is not being built or upgraded
	const float removeSubassemblyTime = 1f; //seconds for a finished subassembly to leave the stand before the previous stand works on

	/// <summary>
	/// After the transfer delay, proceeds only if the current subassembly has reached its tap
	/// target. The stand is set to Production before the material check and falls back to Ready if
	/// this stand lacks materials.
	/// </summary>
	public IEnumerator UpdateState(float timeToSubassemblyTransfering)
	{
		yield return new WaitForSeconds(timeToSubassemblyTransfering);

		if (SubassemblyCanBeMoved())
		{
			ChangeState(StandState.Production);
			if (Singleton<Storehouse>.Instance.FirstMaterialsAreAvailable())
			{
				if (number == 0)
				{
					if (subassembly == null)
					{
						// Yielding the IEnumerator makes Unity run CreateNewSubassembly as a
						// nested coroutine and wait for it to finish.
						yield return Singleton<Subassemblies>.Instance.CreateNewSubassembly(1f);
					}
				}
			}
			if (Singleton<Storehouse>.Instance.IsThereEnoughMaterials(number))
			{
				Stand previousStand = Singleton<ProductionController>.Instance.GetPreviousStand(number);
				// The number check keeps stand 0 from pulling work from a predecessor.
				if (previousStand != null && Singleton<ProductionController>.Instance.SubassemblyCanBeMoved(previousStand) && number != 0)
				{
					previousStand.ContinueWorkOfProductionLine();
				}
			}
			else
			{
				ChangeState(StandState.Ready);
			}
		}
	}

	/// <summary>
	/// One automatic work step by the assigned worker. If FixFirstFixableSpotOfFailure reports the
	/// subassembly unfinished, the coroutine ends and the subassembly stays on the stand.
	/// </summary>
	IEnumerator WorkOfWorker()
	{
		int accuracy = worker == null ? 0 : worker.characteristics.accuracy;

		// Random.Range with ints excludes the upper bound, so rolls are 1 to 49. For example,
		// stand accuracy 10 plus worker accuracy 5 gives 15, which passes on rolls 1 to 15 and
		// plays the perfect-subassembly animation.
		bool criticalFailure = GetAccuracy() + accuracy >= UnityEngine.Random.Range(1, 50);
		int materialsAvailable = Singleton<Storehouse>.Instance.GetRawMaterials(number, materialsRequiredToBuildSubassembly);

		var isWorkerFinishedWork = subassembly.FixFirstFixableSpotOfFailure(criticalFailure, materialsAvailable);
		if (criticalFailure) StartCoroutine(appearance.PlayPerfectSubassemblyAnimation());

		if (!isWorkerFinishedWork)
			yield break;

		// Recomputed before the subassembly is released, for the next subassembly that arrives.
		SetMaterialsRequiredToBuildSubassembly();

		// Clearing the flag lets the next stand's SubassemblyArrived subtract its own materials
		// for this subassembly.
		subassembly.data.materialsWereSubtracted = false;
		subassembly = null;

		ChangeState(StandState.Ready);

		// Stand 0 ends in Available rather than Ready.
		if (number == 0)
			ChangeState(StandState.Available);

		//Starting tap production
		if (unitsProduced >= durabilityMax)
		{
			// Once unitsProduced reaches durabilityMax, the stand takes no further subassemblies.
			ChangeState(StandState.Empty);
		}
		else
		{
			NextSubassembly();
			// Gives the finished subassembly time to leave before the previous stand is restarted.
			yield return new WaitForSeconds(removeSubassemblyTime);
		}


		Stand previousStand = Singleton<ProductionController>.Instance.GetPreviousStand(number);
		//try to continue work of production line
		if (previousStand != null)
		{
			// Stands that are building, broken or upgrading are not pulled into production.
			if (previousStand.state != StandState.Building && previousStand.state != StandState.Broken && previousStand.state != StandState.Upgrading)
			{
				previousStand.ChangeState(StandState.Production);
			}
		}
	}

	void OnTapUpdate()
	{
		// Progress is a fraction of the target. For example, 3 of 10 taps puts the bar at 30 and
		// the subassembly fill at 0.3.
		appearance.progressbar.SetValue(productionTaps / productionTapsNeeded * 100, true);
		appearance.UpdateSubassemblyProgress(productionTaps / productionTapsNeeded);
		//Set finish
		if (productionTaps >= productionTapsNeeded)
		{
			// Passing true makes this completion count towards unitsProduced.
			ProductionWasCompleted(true);
			appearance.subassemblyProgressImage.fillAmount = 0;
		}
	}

	public float BuildingTimeLeft()
	{
		// Can go negative. UpdateBuilding treats any value of zero or less as finished.
		return finalBuildingTimeInSeconds - buildingTimePassed;
	}

	public bool buildingInProgress
	{
		get { return data.buildingInProgress; }
	}

	/// <summary>
	/// State and flag are set before the coroutines start, because UpdateBuilding loops only while
	/// the state is Building.
	/// </summary>
	public void StartBuilding()
	{
		ChangeState(StandState.Building);
		data.buildingInProgress = true;
		StartCoroutine(appearance.UpdateBuildingUI());
		StartCoroutine(UpdateBuilding());
		Player.SubtractMoney(buildingPrice);
		Singleton<Sounds>.Instance.PlaySound(SoundName.BuildingOrUpgradingStarted);
	}

	public void TryToReplaceWorker()
	{
		NoWorker();
		TryToAssignWorker();
		TryToStartWorkOfWorker();
		if (worker != null && worker.trains)
		{
			StartCoroutine(appearance.workerAnimation.StartLearningAnimation());
		}
	}

	/// <summary>
	/// The completion check runs before each tick, so a timer that was skipped or shortened
	/// completes on the next iteration.
	/// </summary>
	IEnumerator UpdateBuilding()
	{
		while (state == StandState.Building)
		{
			if (BuildingTimeLeft() <= 0)
			{
				BuildingCompleted();
				break;
			}

			Tick();
			yield return new WaitForSeconds(Constants.TickInterval);
		}
	}

	public void BuildingCompleted()
	{
		data.buildingInProgress = false;
		StartCoroutine(appearance.DestroyTimerContainer());
		Destroy(appearance.buildingAndUpgradingAnimationContainer);
		appearance.buildingAndUpgradingAnimationContainer = null;
		ChangeState(StandState.Ready);

		Singleton<ProductionController>.Instance.StandWasBuilt();
		Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.RawMaterials);

		Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
		// Grants the newly built stand materials so that it can take work straight away, then
		// nudges the previous stand to hand over.
		Singleton<Storehouse>.Instance.AddRawMaterialsToStand(number, 1, 0);
		Stand previousStand = Singleton<ProductionController>.Instance.GetPreviousStand(number);
		if (previousStand != null)
			previousStand.ContinueWorkOfProductionLine();

		Singleton<Achievements>.Instance.AddAmountToAchievement(1, AchievementType.ProductionLine);
		Singleton<Sounds>.Instance.PlaySound(SoundName.BuildingOrUpgradingFinished);

		//Additional worker if this is final stand
		Singleton<HumanResources>.Instance.EmployWorkerOnStand(number, IsFinalStand());
	}

	public void SetFinalBuildingTimeInSeconds()
	{
		// For example, 100 s with a factor of 0.8 gives 80 s.
		data.finalBuildingTimeInSeconds = buildingTimeInSeconds * Singleton<Bonuses>.Instance.GetReduceConstrucionTime();
	}


	public float buildingTimePassed => data.buildingTimePassed;

	/// <summary>
	/// Any state other than Building advances the upgrade timer, so this relies on being called
	/// only from the two update loops. Progress is saved on every tick.
	/// </summary>
	void Tick()
	{
		if (state == StandState.Building)
			data.buildingTimePassed += Constants.TickInterval;
		else
			data.upgradingTimePassed += Constants.TickInterval;
		Singleton<Player>.Instance.SaveStand(number, data);
	}

	void TryToFinishWorkOfWorker()
	{
		if (worker != null && !worker.trains)
			appearance.workerAnimation.StopWorkingAnimation();
	}

	/// <summary>
	/// Taps are ignored unless the stand is producing a subassembly that has not yet reached its
	/// target.
	/// </summary>
	public void Tap(bool isDoneByPlayer, float syncTap = 0)
	{
		if (state != StandState.Production || subassembly == null || productionTaps >= productionTapsNeeded)
		{
			return;
		}


		// When isDoneByPlayer is true, only syncTap is added. When it is false, the path
		// TapByPlayer uses, 1 is added and the bonuses below also apply.
		data.productionTaps += isDoneByPlayer ? syncTap : 1;

		if (!isDoneByPlayer)
		{
			// For example, tapping power 2, tap factor 1 and quick upgrade 0 add 2 × (1 + 1) + 0 =
			// 4. Together with the 1 above and the 1 on the next line, one tap adds 6.
			data.productionTaps += Singleton<Bonuses>.Instance.GetPlayersTapingPower() * (Singleton<PowerupsController>.Instance.GetHigherTapPowerFactor() + 1) + Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.PlayersTapingPower);
			data.productionTaps += Singleton<PowerupsController>.Instance.GetHigherTapPowerFactor();
			appearance.progressbar.StartAnimation();
			Singleton<Tutorial>.Instance.TryToHide(TutorialStep.RawMaterialAtStand);
			Singleton<Combo>.Instance.AddPercent();
			Singleton<EarningsAnimatorManager>.Instance.AddTapBonusIncome(spriteOfSubassembly.MinPrice());
			Singleton<Tasks>.Instance.TapWasDone();
		}


		OnTapUpdate();
		Singleton<Player>.Instance.SaveStand(number, data);
	}

	public void TapByPlayer()
	{
		Tap(false, 0f);
		Singleton<Achievements>.Instance.AddAmountToAchievement(1, AchievementType.Tap);
	}

	/// <summary>
	/// WorkOfWorker and OnProduction run as parallel coroutines. A training worker does no
	/// production work.
	/// </summary>
	public void TryToStartWorkOfWorker()
	{
		if (worker != null && !worker.trains)
		{
			if (IsSubassemblyAtStand())
			{
				appearance.workerAnimation.StartWorkingAnimation();
				StartCoroutine(WorkOfWorker());
				StartCoroutine(OnProduction());
			}
		}
	}

	/// <summary>
	/// Adds 45% of the total time and clamps at the total. For example, 150 of 200 s plus 90 would
	/// give 240, which is clamped to 200, so the update loop completes the building on its next
	/// pass. Building takes priority over upgrading.
	/// </summary>
	public void ReduceUpgradeTime()
	{
		float percent = 0.45f;
		if (buildingInProgress)
		{
			data.buildingTimePassed += percent * finalBuildingTimeInSeconds;
			if (data.buildingTimePassed > finalBuildingTimeInSeconds)
			{
				data.buildingTimePassed = finalBuildingTimeInSeconds;
			}
			appearance.UpdateBuildingTimeLeft();
		}
		else if (upgradingInProgress)
		{
			data.upgradingTimePassed += percent * upgradingTimeInSeconds;
			if (data.upgradingTimePassed > upgradingTimeInSeconds)
			{
				data.upgradingTimePassed = upgradingTimeInSeconds;
			}
			appearance.UpdateUpgradingTimeLeft();
		}
	}

	public void SkipUpgradeTime()
	{
		if (buildingInProgress)
		{
			// Only fills the timer. Completion itself happens in the next UpdateBuilding or
			// UpdateUpgrading iteration.
			data.buildingTimePassed = finalBuildingTimeInSeconds;
			appearance.UpdateBuildingTimeLeft();
		}
		else if (upgradingInProgress)
		{
			data.upgradingTimePassed = upgradingTimeInSeconds;
			appearance.UpdateUpgradingTimeLeft();
		}

		Player.SubtractCrystals(payButton.price);
		AnalyticsEvents.EventsManagerMethods.BuildingOrUpgradingTimeWasSkippedByPayingCrystals();
	}
	public int accuracy => data.accuracy;

	public void Repair()
	{
		repairClicks++;
		// The equality test means that repair completes on exactly the clicksToRepair-th click.
		if (repairClicks == clicksToRepair)
		{
			RepairCompleted();
		}

		Singleton<Tutorial>.Instance.TryToHide(TutorialStep.RepairOfStand);
	}

	/// <summary>
	/// Delayed hand-off used after a restored completion. It stops if there is no subassembly, or
	/// if a next stand exists in any state other than Hidden, Production or Broken.
	/// </summary>
	IEnumerator ContinueWorkOfProductionLine(float timeForSubassemblyMoving)
	{
		yield return new WaitForSeconds(timeForSubassemblyMoving);

		Stand nextStand = Singleton<ProductionController>.Instance.GetNextStand(number);
		if (subassembly == null || (nextStand != null && nextStand.state != StandState.Hidden && nextStand.state != StandState.Production && nextStand.state != StandState.Broken))
		{
			yield break;
		}

		int accuracy = worker == null ? 0 : worker.characteristics.accuracy;

		// Uses the same 1 to 49 roll as WorkOfWorker, but unlike that method it neither switches
		// stand 0 to Available nor waits removeSubassemblyTime.
		var criticalFailure = GetAccuracy() + accuracy >= UnityEngine.Random.Range(1, 50);
		int materialsAvailable = Singleton<Storehouse>.Instance.GetRawMaterials(number, materialsRequiredToBuildSubassembly);

		var isWorkerFinishedWork = subassembly.FixFirstFixableSpotOfFailure(criticalFailure, materialsAvailable);

		if (criticalFailure) StartCoroutine(appearance.PlayPerfectSubassemblyAnimation());

		if (!isWorkerFinishedWork)
			yield break;

		SetMaterialsRequiredToBuildSubassembly();

		subassembly.data.materialsWereSubtracted = false;
		subassembly = null;

		ChangeState(StandState.Ready);
		//Starting tap production
		if (unitsProduced >= durabilityMax)
		{
			ChangeState(StandState.Empty);
		}
		else
		{
			NextSubassembly();
		}

		// Starts the next stand unless it is still being built or is broken.
		if (nextStand != null && nextStand.state != StandState.Building && nextStand.state != StandState.Broken)
		{
			nextStand.ChangeState(StandState.Production);
		}
	}

	/// <summary>
	/// For example, 5 required clicks with 2 done leaves 3.
	/// </summary>
	public int RepairClicksRequired() { return clicksToRepair - repairClicks; }

	public bool upgradingInProgress
	{
		get { return data.upgradingInProgress; }
	}

	IEnumerator UpdateUpgrading()
	{
		while (state == StandState.Upgrading)
		{
			if (UpgradingTimeLeft() <= 0)
			{
				UpgradingCompleted();
				break;
			}

			Tick();
			yield return new WaitForSeconds(Constants.TickInterval);
		}
	}

	public float UpgradingTimeLeft()
	{
		return upgradingTimeInSeconds - upgradingTimePassed;
	}

	/// <summary>
	/// Restarts the timer coroutines without charging the player or changing state, so the state
	/// must already be Building.
	/// </summary>
	public void ContinueBuilding()
	{
		StartCoroutine(appearance.UpdateBuildingUI());
		StartCoroutine(UpdateBuilding());
	}

	public void ContinueUpgrading()
	{
		StartCoroutine(UpdateUpgrading());
		StartCoroutine(appearance.UpdateUpgradingUI());
	}

	public int unitsProduced => data.unitsProduced;

	public void SubassemblyArrived(Subassembly subassemblyWhichArrived, bool shouldAnimate)
	{
		if (worker != null)
			SetTimeOfFinishingSingleWork();

		//Update progress bar
		bool tapCompleted = false;

		subassembly = subassemblyWhichArrived;
		// Skipping the animation, or receiving an ordered subassembly, starts tap progress from
		// zero. Otherwise saved progress is restored.
		if (!shouldAnimate || subassemblyWhichArrived.state == SubassemblyState.ordered)
		{
			data.productionTaps = 0;
		}
		else
		{
			// Here productionTapsNeeded still holds the stored target. It is replaced just below.
			appearance.progressbar.SetValue(productionTaps / productionTapsNeeded * 100, false);
			tapCompleted = productionTaps >= productionTapsNeeded && productionTaps > 0;
			// Passing false means that a restored completion does not count towards unitsProduced
			// again.
			if (tapCompleted) ProductionWasCompleted(false);
		}

		data.productionTapsNeeded = subassemblyWhichArrived.GetTapsNeeded();
		// The Testing singleton's singleTap option cuts the target to a single tap.
		if (Singleton<Testing>.Instance != null && Singleton<Testing>.Instance.singleTap) data.productionTapsNeeded = 1;

		// A stand that is already complete or still upgrading is not switched to Production.
		if (!tapCompleted && !upgradingInProgress)
		{
			appearance.ShowProgressbar();
			ChangeState(StandState.Production);
		}

		//materials for subassembly
		if (!subassemblyWhichArrived.data.materialsWereSubtracted)
		{
			// The flag makes the subtraction happen once per subassembly per stand, even if the
			// arrival is replayed. The flag is cleared when the stand releases the subassembly.
			Singleton<Storehouse>.Instance.SubstractRawMaterialsFromStand(number, materialsRequiredToBuildSubassembly);
			subassemblyWhichArrived.data.OnMaterialsWereSubtracted();
		}

		//Worker
		TryToStartWorkOfWorker();

		//Tutorial
		if (!shouldAnimate)
			Singleton<Tutorial>.Instance.TryToShow(TutorialStep.RawMaterialAtStand, () => StartCoroutine(Singleton<Tutorial>.Instance.ShowStandWorkAnimation(appearance)));

		// The final stand shows the car's own sprite in its progress image.
		if (IsFinalStand())
		{
			appearance.subassemblyProgressImage.sprite = subassemblyWhichArrived.GetCarSprite();
		}
	}

	public int durabilityMax => DurabilityMax(durablityMin);

	public int GetAccuracy()
	{
		return accuracy + Singleton<Bonuses>.Instance.GetAddedWorkStationQuality();
	}

	public bool WasBuilt()
	{
		// Any state past Building counts as built, including Broken, Upgrading and Empty.
		return state != StandState.Hidden && state != StandState.Available && state != StandState.Building;
	}

	public void SetTimeOfFinishingSingleWork()
	{
		// The worker's base duration is scaled by the faster-production powerup factor.
		timeOfFinishingSingleWork = Singleton<HumanResources>.Instance.GetTimeOfFinishingSingleWork(worker) * Singleton<PowerupsController>.Instance.GetFasterCarsProductionFactor();
	}

	void NextSubassembly()
	{
		// A first stand that is free and has first materials spawns a new subassembly without
		// delay.
		if (IsFirstStand() && Singleton<Storehouse>.Instance.FirstMaterialsAreAvailable() && subassembly == null)
			StartCoroutine(Singleton<Subassemblies>.Instance.CreateNewSubassembly(0f));

		if (!Singleton<Storehouse>.Instance.IsThereEnoughMaterials(number))
		{
			ChangeState(StandState.NoMaterials);
			return;
		}

		Stand previousStand = Singleton<ProductionController>.Instance.GetPreviousStand(number);
		// Otherwise, the previous stand is asked to pass its finished subassembly along.
		if (!IsFirstStand() && previousStand != null && Singleton<ProductionController>.Instance.SubassemblyCanBeMoved(previousStand))
			previousStand.ContinueWorkOfProductionLine();
	}

	public bool SubassemblyCanBeMoved()
	{
		return subassembly != null && productionTaps >= productionTapsNeeded;
	}

	bool IsFinalStand()
	{
		// The final stand's number equals the stand count.
		return number == Singleton<ProductionController>.Instance.numberOfStands;
	}

	void ProductionWasCompleted(bool isDoneByPlayer)
	{
		appearance.HideProgressbar();

		if (isDoneByPlayer)
		{
			data.unitsProduced++;
		}

		//Set new appearance
		subassembly.data.upgradeLevel = number;
		subassembly.UpdateAppearanceFullUpgrade();

		//Move subassembly to next stand
		bool isSubassemblyMovedByPlayer = !isDoneByPlayer;
		if (isSubassemblyMovedByPlayer)
		{
			// The delay grows towards the start of the line. For example, with 5 stands, stand 2
			// waits (5 − 2) / 10 = 0.3 s.
			StartCoroutine(ContinueWorkOfProductionLine((Singleton<ProductionController>.Instance.numberOfStands - number) / 10.0f));
		}
		else
		{
			ContinueWorkOfProductionLine();
		}

		//Tap for repair
		appearance.SetRepairButtonActive();

		//Maintenance person
		if (StandWillSoonRequireMaintenance())
			Singleton<MaintenancePerson>.Instance.TryToMoveToStand(this);

		//Worker
		TryToFinishWorkOfWorker();

		//save
		Singleton<Player>.Instance.SaveSubassemblies(Singleton<Subassemblies>.Instance.data);

		StartCoroutine(TryToShowTutorial());
	}

	/// <summary>
	/// Fast-forwards the build timer by offline time, one loop step per frame. With bonus at 0, the
	/// factor (100 − 0) / 100 is 1, so offline seconds count one for one. For example, 300 s
	/// offline with 120 s left completes the building, and the remaining 180 s are then burned at
	/// updatesDelay per frame.
	/// </summary>
	public IEnumerator TryToAddOfflineTimeForBuilding(float delay, int offlineSeconds)
	{
		if (delay > 0f)
			yield return new WaitForSeconds(delay);
		float offlineTimeInSeconds = offlineSeconds;
		int bonus = 0;
		// Hidden and Available stands only burn time, so a building that starts during the loop
		// still receives the rest of it.
		if (state == StandState.Building || state == StandState.Hidden || state == StandState.Available)
		{
			while (offlineTimeInSeconds > 0)
			{
				if (state != StandState.Building)
				{
					offlineTimeInSeconds -= updatesDelay;
				}
				else
				{
					float timeLeft = BuildingTimeLeft();
					if (timeLeft > offlineTimeInSeconds)
					{
						data.buildingTimePassed += offlineTimeInSeconds * ((float)(100 - bonus) / 100);
						offlineTimeInSeconds = 0;
					}
					else
					{    //Force show building complete
						data.buildingTimePassed = finalBuildingTimeInSeconds;
						BuildingCompleted();
						offlineTimeInSeconds -= (float)(timeLeft / ((float)(100 - bonus) / 100));
					}
				}
				yield return null;
			}
		}
	}

	/// <summary>
	/// Same scheme as the building version. The loop is only entered when the stand is already
	/// upgrading.
	/// </summary>
	public IEnumerator TryToAddOfflineTimeForUpgrading(float delay, int offlineSeconds)
	{
		if (delay > 0f)
			yield return new WaitForSeconds(delay);
		float offlineTimeInSeconds = offlineSeconds;
		int bonus = 0;
		if (state == StandState.Upgrading)
		{
			while (offlineTimeInSeconds > 0)
			{
				if (state != StandState.Upgrading)
				{
					offlineTimeInSeconds -= updatesDelay;
				}
				else
				{
					float timeLeft = UpgradingTimeLeft();
					if (timeLeft > offlineTimeInSeconds)
					{
						data.upgradingTimePassed += offlineTimeInSeconds * ((float)(100 - bonus) / 100);
						offlineTimeInSeconds = 0;
					}
					else
					{    //Force show upgrading complete                
						data.upgradingTimePassed = upgradingTimeInSeconds;
						UpgradingCompleted();
						offlineTimeInSeconds -= (float)(timeLeft / ((float)(100 - bonus) / 100));
					}
				}
				yield return null;
			}
		}
	}

	/// <summary>
	/// The effective tap count adds a non-persisted extra to the saved count.
	/// </summary>
	public float productionTaps => data.productionTaps + additionalProductionTaps;

	public void SetMaterialsRequiredToBuildSubassembly()
	{
		int standNumber = number;
		// The search starts two stands back and walks towards stand 0, using the first stand found
		// holding a subassembly. For stands 0 and 1, the loop does not run and the currently
		// manufactured car is used.
		int asseblyStandNumber = number - 2; //Car information will be available at stand before 
		spriteOfSubassembly = null;
		while (asseblyStandNumber >= 0)
		{
			if (Singleton<ProductionController>.Instance.stands[asseblyStandNumber].subassembly != null)
			{
				spriteOfSubassembly = Singleton<ProductionController>.Instance.stands[asseblyStandNumber].subassembly.carInformation;
				break;
			}
			else
			{
				asseblyStandNumber--;
			}
		}
		if (spriteOfSubassembly == null) spriteOfSubassembly = Singleton<Production>.Instance.GetCurrentlyManufacturedCar();

		// Stands 1 to 4 map to the first to fourth resource, and any other number, 0 included,
		// uses the fifth. For example, stand 3 uses ThirdResource of the car found.
		materialsRequiredToBuildSubassembly =
			standNumber == 1 ? spriteOfSubassembly.features[CarParams.FirstResource] :
			standNumber == 2 ? spriteOfSubassembly.features[CarParams.SecondResource] :
			standNumber == 3 ? spriteOfSubassembly.features[CarParams.ThirdResource] :
			standNumber == 4 ? spriteOfSubassembly.features[CarParams.FourthResource] :
			spriteOfSubassembly.features[CarParams.FifthResource];
	}
}
