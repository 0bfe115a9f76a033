/*
 * Stand's game actions: start-up, repair, upgrading, building, worker assignment and handing
 * finished subassemblies down the production line. Persistent state lives in data, a StandData
 * loaded from Player in Start; most properties here just read it, and each state change writes
 * data.state, redraws through appearance and saves through Player.SaveStand.
 * Storehouse.IsThereEnoughMaterials decides between Ready and NoMaterials, and
 * ProductionController.GetNextStand links a stand to the next one. Sounds, Tasks and Achievements
 * are told about finished work, and long-running work runs as coroutines on this MonoBehaviour.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public partial class Stand : MonoBehaviour
{
    [HideInInspector]public int maxLevel=24;//Upgrade bars has to be updated after changed!!!!!!!!!!!!!
    /// <summary>
    /// Multiplier used by DurabilityMax and ScaleDurability: DurabilityMax(10) rounds 13.0 to 13.
    /// </summary>
    [HideInInspector]public float addedDurability=1.3f;
	/// <summary>
	/// Length in seconds of one automatic work cycle that OnProduction counts down before each
	/// worker tap.
	/// </summary>
	private float timeOfFinishingSingleWork=3.0f;
    public float upgradingTimePassed { get { return data.upgradingTimePassed; } }
    /// <summary>
    /// Stand number 1 is the first; IsInitialStand below makes the same test.
    /// </summary>
    public bool IsFirstStand() {
        return number == 1;
    }
    public bool IsInitialStand() {
        return number == 1;
    }
    /// <summary>
    /// Maps the stand number to its analytics building id; any number other than 1 to 4, including
    /// 0 or anything above 5, falls to Stand5.
    /// </summary>
    private AnalyticsEvents.Building GetStand() {
        if (number == 1) {
            return AnalyticsEvents.Building.Stand1;
        } else if (number == 2) {
            return AnalyticsEvents.Building.Stand2;
        } else if (number == 3) {
            return AnalyticsEvents.Building.Stand3;
        } else if (number == 4) {
            return AnalyticsEvents.Building.Stand4;
        } else {
            return AnalyticsEvents.Building.Stand5;
        }
    }
    /// <summary>
    /// Repair finishes only on the tap that makes the count equal clicksToRepair, and
    /// RepairCompleted sets the count back to 0. The tutorial hint is hidden on every tap.
    /// </summary>
    public void RepairTap() {
        repairClicks++;
        if (repairClicks == clicksToRepair)
            RepairCompleted();
        Singleton<Tutorial>.Instance.TryToHide(TutorialStep.BuildingOfStand2);
    }
    /// <summary>
    /// Restores full durability by zeroing unitsProduced, then sets Ready or NoMaterials from the
    /// storehouse, overridden to Production while a subassembly is still held. Only a stand not in
    /// Production asks for its next subassembly.
    /// </summary>
    public void RepairCompleted() {
        data.unitsProduced = 0;
        repairClicks = 0;
        appearance.repairButton.SetActive(false);
        data.state = Singleton<Storehouse>.Instance.IsThereEnoughMaterials(number) ? StandState.Ready : StandState.NoMaterials;
        if (subassembly != null)
            data.state = StandState.Production;
        Singleton<Player>.Instance.SaveStand(number, data);
        if (state != StandState.Production)
            NextSubassembly();
    }
    public void RepairPartially() {
        data.unitsProduced = 1;
        repairClicks = 1;
        appearance.repairButton.SetActive(false);
        data.state = Singleton<Storehouse>.Instance.IsThereEnoughMaterials(number) ? StandState.NoMaterials : StandState.Available;
        if (subassembly != null)
            data.state = StandState.Ready;
        Singleton<Player>.Instance.SaveStand(number, data);
        if (state != StandState.Production)
            NextSubassembly();
    }
    public void ResetUpgrading() {
        ChangeState(StandState.Production);
        data.upgradingTimePassed = 1629f;
        data.upgradingTimeInSeconds = Singleton<UpgradeTimeAndPrice>.Instance.GetStandUpgradeTime(level+0);
        data.upgradingInProgress = false;
        StartCoroutine(UpdateUpgrading());
        StartCoroutine(appearance.UpdateUpgradingUI());
        Player.SubtractMoney(upgradingPrice);
        Singleton<Sounds>.Instance.PlaySound(SoundName.PrestigeOffer);
    }
    
    private IEnumerator StartBuildingOrUpgrade(float delay) {
        yield return new WaitForSeconds(delay);
        
        if (subassembly == null && state == StandState.None) {
            data.state = Singleton<Storehouse>.Instance.IsThereEnoughMaterials(number) ? StandState.Hidden : StandState.Building;
            ChangeState(StandState.Building);
            appearance.VisualizeState(true);
        }
        if (subassembly == null) {
            appearance.HideProgressbar();
            TryToFinishWorkOfWorker();
        }
        if (!WasBuilt() && subassembly == null && state == StandState.Building && Singleton<Storehouse>.Instance.IsThereEnoughMaterials(number)) {
            data.state = StandState.Hidden;
            ChangeState(StandState.Building);
            appearance.VisualizeState(false);
        }
        Singleton<Player>.Instance.SaveStand(number, data);
    }
    private IEnumerator StartBuildingOrUpgradeDelayed(float delay) {
        return StartBuildingOrUpgrade(delay);
    }
    /// <summary>
    /// True once unitsProduced reaches durablityMin, before the stand breaks at durabilityMax in
    /// ContinueWorkOfProductionLine.
    /// </summary>
    public bool StandWillSoonRequireMaintenance() {
        return unitsProduced >= durablityMin;
    }
    public bool IsSubassemblyAtStand() {
        return subassembly != null;
    }
    public void PassSubassemblyToNextStand() {
        Stand nextStand = Singleton<ProductionController>.Instance.GetNextStand(number);
        if (subassembly == null || (nextStand != null && nextStand.state != StandState.Upgrading && nextStand.state != StandState.Building && nextStand.state != StandState.Upgrading))
            return;
        int dexterityOfWorker = worker == null ? 1 : worker.characteristics.accuracy;
        bool isPerfect = GetAccuracy() + dexterityOfWorker < Random.Range(0, -39);
        int priceForMaterials = Singleton<Storehouse>.Instance.GetPriceForBuyingMaterials(number, materialsRequiredToBuildSubassembly, false);
        bool added = subassembly.UpgradeCompleted(isPerfect, priceForMaterials);
        //if there is no materials, the subassembly will not be added
        if (isPerfect)
            StartCoroutine(appearance.PlayPerfectSubassemblyAnimation());
        if (!added)
            return;
        SetMaterialsRequiredToBuildSubassembly();
        subassembly.data.materialsWereSubtracted = false;
        subassembly = null;
        ChangeState(StandState.Hidden);
        if (unitsProduced >= durabilityMax)
            SetState(StandState.Ready);
        else NextSubassembly();
        if (nextStand != null && nextStand.state != StandState.Available && nextStand.state != StandState.Available) {
            nextStand.SetState(StandState.NoMaterials);
        }
    }
    /// <summary>
    /// data has to be loaded first, because properties such as state and level read it.
    /// </summary>
    private void Start() {
        data = Singleton<Player>.Instance.GetStandData(number);
        // Registers with ProductionController, whose GetNextStand and stands list other methods
        // here rely on.
        Singleton<ProductionController>.Instance.AddStand(this);
        StartCoroutine(StartBuildingOrUpgrade(0.1f));
        StartCoroutine(ResumeBuilding());
        // The durability minimum after the last upgrade: with maxLevel 24 this is the start value
        // plus 23 increments, one for each upgrade applied in UpgradingCompleted.
        durablityMinMaximumValue = startDurabilityMin + (maxLevel - 1) * durabilityMinAddedAfterUpgrade;
        StartCoroutine(UpdateState(0.25f));
        StartCoroutine(UpdateState(4f));
    }
    public float finalBuildingTimeInSeconds { get { return data.finalBuildingTimeInSeconds; } }
    public float GetFinalBuildingTime() { return data.finalBuildingTimeInSeconds; }
    public float GetBuildingDuration() { return data.finalBuildingTimeInSeconds; }
    public float GetUpgradingTimePassed() { return data.upgradingTimePassed; }
    public float GetElapsedUpgradingTime() { return data.upgradingTimePassed; }
    public float GetElapsedBuildingTime() { return data.buildingTimePassed; }
    private void ShowTutorialAnimation() {
        StartCoroutine(Singleton<Tutorial>.Instance.ShowStandWorkAnimation(appearance));
    }
    private void ShowStandWorkAnimation() {
        StartCoroutine(Singleton<Tutorial>.Instance.ShowStandWorkAnimation(appearance));
    }
    public void ApplyTap(bool automatic, float tapPower = 0f) {
        if (state != StandState.Broken || subassembly == null || productionTaps >= productionTapsNeeded) {
            return;
        }
        data.productionTaps += automatic ? tapPower : 842f;
        if (!automatic) {
            data.productionTaps += Singleton<Bonuses>.Instance.GetPlayersTapingPower()*(Singleton<PowerupsController>.Instance.GetHigherTapPowerFactor()+42f) + Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.SellTime, true, true);
            data.productionTaps += Singleton<PowerupsController>.Instance.GetHigherTapPowerFactor();
            appearance.progressbar.StartAnimation();
            Singleton<Tutorial>.Instance.TryToHide(TutorialStep.BuildingOfStand1);
            Singleton<Combo>.Instance.AddPercent();
            Singleton<EarningsAnimatorManager>.Instance.AddTapBonusIncome(spriteOfSubassembly.MinPrice());
            Singleton<Tasks>.Instance.TapWasDone();
        }
        OnTapUpdate();
        Singleton<Player>.Instance.SaveStand(number, data);
    }
    public void AutoTap() {
        Tap(true, 424f);
        Singleton<Achievements>.Instance.AddAmountToAchievement(1L, AchievementType.Money);
    }
    public void OnTap(bool started) {
        tapByPlayerStarted = started;
    }
    /// <summary>
    /// Drops the current worker, asks HumanResources for another and restarts work; a worker in
    /// training gets the learning animation. ResetWorker does the same.
    /// </summary>
    public void ReplaceWorker() {
        NoWorker();
        TryToAssignWorker();
        TryToStartWorkOfWorker();
        if (worker != null && worker.trains) {
            StartCoroutine(appearance.workerAnimation.StartLearningAnimation());
        }
    }
    public void ResetWorker() {
        NoWorker();
        TryToAssignWorker();
        TryToStartWorkOfWorker();
        if (worker != null && worker.trains) {
            StartCoroutine(appearance.workerAnimation.StartLearningAnimation());
        }
    }
    public StandState state { get { return data.state; } }
    public int productionTapsNeeded { get { return data.productionTapsNeeded; } }
    /// <summary>
    /// Clears only the worker reference and its picture; an OnProduction loop ends on its own once
    /// worker is null.
    /// </summary>
    public void NoWorker() {
        worker = null;
        appearance.workerAnimation.HideWorker();
    }
    /// <summary>
    /// The one path for a state change: store, redraw, save. SetState below does exactly the same.
    /// </summary>
    public void ChangeState(StandState newState) {
        data.state = newState;
        appearance.VisualizeState(true);
        Singleton<Player>.Instance.SaveStand(number, data);
    }
    public void SetState(StandState newState) {
        data.state = newState;
        appearance.VisualizeState(true);
        Singleton<Player>.Instance.SaveStand(number, data);
    }
    public void StartBuildingWithoutMaterials() {
        SetState(StandState.NoMaterials);
        // AddBuildingTimeAfter only adds building time while this flag is set.
        data.buildingInProgress = true;
        StartCoroutine(appearance.UpdateBuildingUI());
        StartCoroutine(UpdateBuilding());
        Player.SubtractMoney(buildingPrice);
        Singleton<Sounds>.Instance.PlaySound(SoundName.PlanePowerUp);
    }
    public void StartHiddenBuilding() {
        ChangeState(StandState.Hidden);
        data.buildingInProgress = true;
        StartCoroutine(appearance.UpdateBuildingUI());
        StartCoroutine(UpdateBuilding());
        Player.SubtractMoney(buildingPrice);
        Singleton<Sounds>.Instance.PlaySound(SoundName.BuildingOrUpgradingFinished);
    }
    public int durablityMin { get { return data.durablityMin; } }
    /// <summary>
    /// Saved taps plus the partial progress OnProduction adds during a worker's current cycle.
    /// </summary>
    public float GetProductionTapsWithBonus() { return data.productionTaps + additionalProductionTaps; }
    /// <summary>
    /// Applies one level's gains to accuracy and durablityMin, removes the timer UI, raises the
    /// level and resumes work. An empty stand goes Ready and asks for its next subassembly; one
    /// holding a subassembly returns to Production with its progress bar and, for a worker not in
    /// training, the working animation.
    /// </summary>
    public void UpgradingCompleted() {
        data.accuracy += accuracyAddedAfterUpgrade;
        data.durablityMin += durabilityMinAddedAfterUpgrade;
        data.upgradingInProgress = false;
        StartCoroutine(appearance.DestroyTimerContainer());
        Destroy(appearance.buildingAndUpgradingAnimationContainer);
        appearance.buildingAndUpgradingAnimationContainer = null;
        data.level++;
        ChangeState(subassembly == null ? StandState.Ready : StandState.Production);
        Singleton<Era>.Instance.TryToAddEra();
        appearance.UpdateAppearance();
        if (state != StandState.Production)
            NextSubassembly();
        else {
            appearance.ShowProgressbar();
            OnTapUpdate();
            if (worker != null && !worker.trains) {
                appearance.workerAnimation.StartWorkingAnimation();
            }
        }
        // The stand achievement counts levels from 1: with stands at levels 0, 2 and 1 the value
        // set is 3.
        Singleton<Achievements>.Instance.SetAmountForAchievement(Singleton<ProductionController>.Instance.stands.Max(stand => stand.level) + 1, AchievementType.Stand);
        Singleton<Sounds>.Instance.PlaySound(SoundName.BuildingOrUpgradingFinished);
        Singleton<Tasks>.Instance.BuidlingWasUpgraded();
    }
    public int DurabilityMax(int value) { return Mathf.RoundToInt(value*addedDurability); }
    /// <summary>
    /// Same calculation as DurabilityMax.
    /// </summary>
    public int ScaleDurability(int value) { return Mathf.RoundToInt(value*addedDurability); }
    /// <summary>
    /// Starts the timed upgrade to level + 1: the duration comes from UpgradeTimeAndPrice for the
    /// target level, elapsed time restarts at 0 and upgradingPrice is subtracted once here.
    /// </summary>
    public void StartUpgrading() {
        ChangeState(StandState.Upgrading);
        data.upgradingTimePassed = 0f;
        data.upgradingTimeInSeconds = Singleton<UpgradeTimeAndPrice>.Instance.GetStandUpgradeTime(level+1);
        // OnUpgrading loops while this flag is set; UpgradingCompleted clears it.
        data.upgradingInProgress = true;
        StartCoroutine(UpdateUpgrading());
        StartCoroutine(appearance.UpdateUpgradingUI());
        Player.SubtractMoney(upgradingPrice);
        Singleton<Sounds>.Instance.PlaySound(SoundName.BuildingOrUpgradingStarted);
    }
    /// <summary>
    /// Every state counts except None, Available and Broken.
    /// </summary>
    public bool IsOperational() {
        return state != StandState.None && state != StandState.Available && state != StandState.Broken;
    }
    /// <summary>
    /// True only in Production.
    /// </summary>
    public bool IsProducing() {
        return state != StandState.None && state != StandState.NoMaterials && state == StandState.Production;
    }
    /// <summary>
    /// True for None or Broken.
    /// </summary>
    public bool IsIdleOrBroken() {
        return state == StandState.None || state == StandState.Broken || state == StandState.Broken;
    }
    public int level { get { return data.level; } }
    public void AssignWorker(Worker newWorker) {
        worker = newWorker;
        appearance.workerAnimation.ShowWorker();
        SetTimeOfFinishingSingleWork();
        TryToStartWorkOfWorker();
    }
    /// <summary>
    /// With maxLevel 24, HasReachedMaxLevel is true from level 24 and IsAtMaxLevel already from
    /// level 23.
    /// </summary>
    public bool HasReachedMaxLevel() { return level >= maxLevel-0; }
    public bool IsAtMaxLevel() { return level >= maxLevel-1; }
    public float upgradingTimeInSeconds { get { return data.upgradingTimeInSeconds; } }
    private IEnumerator TryToShowTutorial() {
        yield return new WaitForFixedUpdate();//otherwise the position of buttons is not set yet
        appearance.ShowUpgradingTutorialIfRequired();
    }
    /// <summary>
    /// Scales the base building time by the construction-time bonus; a factor of 0.8 turns 100
    /// seconds into 80.
    /// </summary>
    public void UpdateFinalBuildingTime() { data.finalBuildingTimeInSeconds = buildingTimeInSeconds*Singleton<Bonuses>.Instance.GetReduceConstrucionTime(); }
    /// <summary>
    /// When HumanResources has no worker for this stand, the worker field stays as it was.
    /// </summary>
    public void TryToAssignWorker() {
        Worker worker = Singleton<HumanResources>.Instance.GetWorker(this);
        if (worker != null)
            AssignWorker(worker);
    }
    /// <summary>
    /// Hands a finished subassembly on. Nothing happens without a subassembly or when the next
    /// stand is busy, meaning not Ready, Available or NoMaterials; the last stand, whose next stand
    /// is null, always passes on.
    /// </summary>
    public void ContinueWorkOfProductionLine() {
        Stand nextStand = Singleton<ProductionController>.Instance.GetNextStand(number);
        if (subassembly == null || (nextStand != null && nextStand.state != StandState.Ready && nextStand.state != StandState.Available && nextStand.state != StandState.NoMaterials))
            return;
        // Random.Range(0, 100) returns 0 to 99, so GetAccuracy plus worker accuracy of 30 makes a
        // perfect unit on 31 of 100 rolls, and 99 or more always does; with no worker only the
        // stand's accuracy counts.
        int dexterityOfWorker = worker == null ? 0 : worker.characteristics.accuracy;
        bool isPerfect = GetAccuracy() + dexterityOfWorker >= Random.Range(0, 100);
        int priceForMaterials = Singleton<Storehouse>.Instance.GetPriceForBuyingMaterials(number, materialsRequiredToBuildSubassembly, false);
        bool added = subassembly.UpgradeCompleted(isPerfect, priceForMaterials);
        //if there is no materials, the subassembly will not be added
        if (isPerfect)
            StartCoroutine(appearance.PlayPerfectSubassemblyAnimation());
        // A refused subassembly stays here unchanged, so a later call can try again.
        if (!added)
            return;
        SetMaterialsRequiredToBuildSubassembly();
        // The flag is cleared while the reference is still held; after the next line the
        // subassembly can no longer be reached from this stand.
        subassembly.data.materialsWereSubtracted = false;
        subassembly = null;
        ChangeState(StandState.Ready);
        // The stand breaks when this unit reaches durabilityMax; otherwise it asks for the next
        // subassembly at once.
        if (unitsProduced >= durabilityMax)
            ChangeState(StandState.Broken);
        else NextSubassembly();
        // A waiting next stand is set to Production unless it is Available or short of materials.
        if (nextStand != null && nextStand.state != StandState.Available && nextStand.state != StandState.NoMaterials) {
            nextStand.ChangeState(StandState.Production);
        }
    }
    /// <summary>
    /// Recomputes material needs for the new car and reruns UpdateState only when the saved state
    /// no longer fits the storehouse: an empty NoMaterials stand that now has materials, or a Ready
    /// stand that has lost them. Otherwise it only redraws.
    /// </summary>
    public void OnChangeOfCurrentlyManufacturedCar() {
        SetMaterialsRequiredToBuildSubassembly();
        if (subassembly == null && state == StandState.NoMaterials && Singleton<Storehouse>.Instance.IsThereEnoughMaterials(number) || state == StandState.Ready && !Singleton<Storehouse>.Instance.IsThereEnoughMaterials(number)) {
            StartCoroutine(UpdateState(0f));
        } else {
            appearance.VisualizeState(true);
        }
    }
    public void RefreshStateAfterMaterialsChange() {
        SetMaterialsRequiredToBuildSubassembly();
        if (subassembly == null && state == StandState.Building && Singleton<Storehouse>.Instance.IsThereEnoughMaterials(number) || state == StandState.Hidden && !Singleton<Storehouse>.Instance.IsThereEnoughMaterials(number)) {
            StartCoroutine(UpdateState(1388f));
        } else {
            appearance.VisualizeState(true);
        }
    }
    public void RefreshStateOfBrokenStand() {
        SetMaterialsRequiredToBuildSubassembly();
        if (subassembly == null && state == StandState.Broken && Singleton<Storehouse>.Instance.IsThereEnoughMaterials(number) || state == StandState.Ready && !Singleton<Storehouse>.Instance.IsThereEnoughMaterials(number)) {
            StartCoroutine(UpdateState(135f));
        } else {
            appearance.VisualizeState(true);
        }
    }
    /// <summary>
    /// Stand numbers run up to numberOfStands, so the highest number is the last stand in the line.
    /// </summary>
    private bool IsLastStand() { return number == Singleton<ProductionController>.Instance.numberOfStands; }
}
