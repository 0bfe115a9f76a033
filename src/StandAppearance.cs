/*
 * Drives how a production stand looks on screen from the state held by its Stand component.
 * VisualizeState shows or hides the create, upgrade and work buttons, the graphics and the lamp
 * for the current state, and Building or Upgrading also spawns the build animation prefab. During
 * a build or upgrade, UpdateBuildingUI or UpdateUpgradingUI spawns a timer panel, then loops once
 * per animSpeed seconds until the stand's passed time reaches its total. On each pass the loop
 * refreshes the remaining time, the crystal price to skip and the animation phase.
 * UpdateAppearance picks the stand sprite for the current level and moves the lamp to match.
 */
using System.Collections;
using System.Collections.Generic;
using AnalyticsEvents;
using DG.Tweening;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent(typeof(Animator))]
public class StandAppearance : MonoBehaviour {
	/// <summary>
	/// Timer panel spawned by InstantiateTimer and removed by DestroyTimerContainer.
	/// </summary>
	[HideInInspector] public GameObject timerContainer;
	[HideInInspector] public GameObject buildingAndUpgradingAnimationContainer;
	public SpriteRenderer buildingAppearance;
	public GameObject createStandButton;
	public GameObject upgradeButton;
	public GameObject workButton;
	public GameObject timer;
	public GameObject graphics;
	public GameObject repairButton;
	public StandAndStorehouseProgressbar progressbar;
	public Stand stand;
	public GameObject buildingAndUpgradingContainer;
	public QuickButtons quickButtons;
	public GameObject lamp;
	public List<GameObject> lampPositions;
	public WorkerAnimation workerAnimation;
	[Header("Subassembly progress")]
	public Image subassemblyProgressImage;
	/// <summary>
	/// minRange and maxRange bound the fill of subassemblyProgressImage; UpdateSubassemblyProgress
	/// maps progress 0 to 1 between them.
	/// </summary>
	public float minRange;
	public float maxRange;
	Animator standAnim;
	Animator buildingAndUpgradingAnimator;
	/// <summary>
	/// Seconds between timer refreshes; the update loops also wait half of it before their first
	/// pass.
	/// </summary>
	float animSpeed = 1;
	Text timerText;
	TextMeshProUGUI skipCrystalsButtonText;

	/// <summary>
	/// The first VisualizeState and sprite load are put off by one frame in a coroutine, so every
	/// Start call of this frame runs before them.
	/// </summary>
	void Start() {
		standAnim = GetComponent<Animator>();
		
		StartCoroutine(VisualizeStateAndUpdateAppearanceInNextFrame());
	}

	IEnumerator VisualizeStateAndUpdateAppearanceInNextFrame() {
		yield return null;
		VisualizeState(true);
		UpdateAppearance();
	}

	public void ShowProgressbar() {
		progressbar.gameObject.SetActive(true);
	}

	/// <summary>
	/// Sprites and value are reset before hiding, so the bar starts empty the next time it is
	/// shown.
	/// </summary>
	public void HideProgressbar() {
		progressbar.NormalSprites();
		progressbar.SetValue(0f, false);
		progressbar.gameObject.SetActive(false);
	}

	public void SetRepairButtonActive() {
		bool show = stand.StandWillSoonRequireMaintenance();
		repairButton.SetActive(show);
		if (show && Singleton<ProductionController>.Instance.canShowTutorial) {
			Singleton<Tutorial>.Instance.TryToShow(TutorialStep.RepairOfStand, null, 0f);
		}
	}
	public void ShowUpgradingTutorialIfRequired() {
		// The tutorial is offered only when the upgrade button is visible and the player can
		// already pay for level + 1.
		if (upgradeButton.activeSelf && Player.HasEnoughMoney((ulong)UpgradeTimeAndPrice.Instance.GetStandUpgradePrice(stand.level + 1))) {
			Singleton<Tutorial>.Instance.TryToShow(TutorialStep.UpgradeButton, null, 0f);
		}
	}
	/// <summary>
	/// Builds the timer panel for an ongoing build or upgrade and wires its skip and ad buttons to
	/// the stand.
	/// </summary>
	void InstantiateTimer() {
		timerContainer = Instantiate(Resources.Load("Build or upgrade timer") as GameObject, timer.transform);
		var textInFrame = timerContainer.transform.Find("Frame/In progress").GetComponent<TextMeshProUGUI>();
		
		if (stand.buildingInProgress) {
			textInFrame.text = LocalizationManager.GetTextTranslation("Trwa budowa:");
		} else if (stand.upgradingInProgress) {
			textInFrame.text = LocalizationManager.GetTextTranslation("Trwa modernizacja:");
		}
		
		timerText = timerContainer.transform.Find("Frame/Time").GetComponent<Text>();
		
		var skipCrystarsButton = timerContainer.transform.Find("Skip currency button").GetComponent<Button>();
        
		skipCrystarsButton.onClick.AddListener(() => { stand.SkipUpgradeTime(); });
		
		skipCrystalsButtonText = skipCrystarsButton.transform.Find("Skip").GetComponent<TextMeshProUGUI>();
		
		// A build's skip ceiling depends on the stand number, an upgrade's on the next level.
		stand.skipCrystalsMaxPrice = stand.buildingInProgress ? UpgradeTimeAndPrice.Instance.AmountOfCrystalsToSkipBuildOfStand(stand.number) : UpgradeTimeAndPrice.Instance.AmountOfCrystalsToSkipUpgradeOfStand(stand.level + 1);
		
		// stand.payButton must exist before SetSkipCrystalsButtonText(0), which writes its price.
		stand.payButton = skipCrystarsButton.gameObject.AddComponent<PayButton>();
		
		SetSkipCrystalsButtonText(0);
		
		StartCoroutine(stand.payButton.UpdateSetInteractable(PayButtonType.Crystals, animSpeed));
		
		var aroundAdButton = timerContainer.transform.Find("Reduce by 45% button").GetComponent<Button>();

		aroundAdButton.onClick.AddListener(() => {
			Ads.Instance.ShowAd(() => {
				stand.ReduceUpgradeTime();
				EventsManagerMethods.OnAdWasWatched("Budowanie/rozbudowa stanowiska - skróć");
				
			}, true);
		});
	}

	public IEnumerator DestroyTimerContainer() {
		if (timerContainer == null) {
			yield return null;
		}
		Destroy(timerContainer);
	}
	void HiddenOrBuildingState() {
		createStandButton.SetActive(false);
		upgradeButton.SetActive(false);
		workButton.SetActive(false);
		graphics.SetActive(false);
	}

	public void ShowQuickButtons() {
		quickButtons.Show();
	}

	public void HideQuickButtons() {
		quickButtons.Hide();
	}

	public void UpdateQuickButtons() {
		if (stand.state == StandState.NoMaterials) {
			ShowQuickButtons();
		} else {
			HideQuickButtons();
		}
	}
	/// <summary>
	/// Price falls with elapsed time and is clamped to 1..max; with max 20 and 0.3 of the time
	/// passed, ceil(0.7 × 20) = 14, and at or past full time it stays at 1.
	/// </summary>
	private void SetSkipCrystalsButtonText(float percentOfTime) {
		stand.payButton.price = System.Convert.ToUInt64(Mathf.Clamp(Mathf.CeilToInt((1f - percentOfTime) * stand.skipCrystalsMaxPrice), 1, stand.skipCrystalsMaxPrice));
		skipCrystalsButtonText.text = LocalizationManager.GetTextTranslation("Pomiń") + " " + stand.payButton.price + " " + Sprites.crystalsSprite;
	}
	void ReadyProductionOrNoMaterialsState() {
		createStandButton.SetActive(false);
		upgradeButton.SetActive(true);
		workButton.SetActive(true);
		graphics.SetActive(true);
	}
	/// <summary>
	/// Case Broken is not in this switch, so a broken stand keeps its buttons as they were, and the
	/// lamp and repair button are still updated.
	/// </summary>
	public void VisualizeState(bool updateQuickButtons = true) {
		switch (stand.state) {
			case StandState.Hidden:
				HiddenOrBuildingState();
				break;
			case StandState.Available:
				createStandButton.SetActive(true);
				upgradeButton.SetActive(false);
				workButton.SetActive(false);
				graphics.SetActive(false);
				break;
			case StandState.Building:
				HiddenOrBuildingState();
				InstantiateBuildingAndUpgradingAnimation();
				break;
			case StandState.Upgrading:
				HiddenOrBuildingState();
				InstantiateBuildingAndUpgradingAnimation();
				break;
			case StandState.Ready:
				ReadyProductionOrNoMaterialsState();
				break;
			case StandState.Production:
				ReadyProductionOrNoMaterialsState();
				break;
			case StandState.NoMaterials:
				ReadyProductionOrNoMaterialsState();
				break;
		}

		if (updateQuickButtons) {
			UpdateQuickButtons();
		}
		UpdateLamp();
		SetRepairButtonActive();
	}
	/// <summary>
	/// Each 5 levels move the lamp one slot: level 3 gives (3 + 1) / 5 = 0, level 4 gives 1, level
	/// 9 gives 2.
	/// </summary>
	void SetLampPosition() {
		var levelsPerLampPosition = 5;
		var positionIndex = (stand.level + 1) / levelsPerLampPosition;
		lamp.transform.position = lampPositions[positionIndex].transform.position;
	}

	/// <summary>
	/// All four animator flags are cleared first so at most one stays on; the order sets priority,
	/// so a Ready or Production stand pulses green even if maintenance is due soon.
	/// </summary>
	void UpdateLamp() {
		var show = !(stand.state == StandState.Available || stand.state == StandState.Hidden || stand.state == StandState.Building || stand.state == StandState.Upgrading);
		lamp.SetActive(show);
		var greenPulseKey = "green pulse";
		var greenYellowFlashKey = "green yellow flash";
		var redPulseKey = "red pulse";
		var redFlashKey = "red flash";
		standAnim.SetBool(greenPulseKey, false);
		standAnim.SetBool(greenYellowFlashKey, false);
		standAnim.SetBool(redPulseKey, false);
		standAnim.SetBool(redFlashKey, false);
		if (stand.state == StandState.Production || stand.state == StandState.Ready) {
			standAnim.SetBool(greenPulseKey, true);
		} else if (stand.state == StandState.Broken) {
			standAnim.SetBool(redFlashKey, true);
		} else if (stand.StandWillSoonRequireMaintenance()) {
			standAnim.SetBool(greenYellowFlashKey, true);
		} else if (stand.state == StandState.NoMaterials) {
			standAnim.SetBool(redPulseKey, true);
		}
	}

	public void InstantiateBuildingAndUpgradingAnimation() {
		buildingAndUpgradingAnimationContainer = Instantiate(Resources.Load("Animations/Building and upgrading stand animator") as GameObject, buildingAndUpgradingContainer.transform);
		buildingAndUpgradingAnimator = buildingAndUpgradingAnimationContainer.GetComponent<Animator>();
	}

	/// <summary>
	/// Time is split into three equal phases numbered 1 to 3; with totalTime 90 and timePassed 45,
	/// floor(45 / 30) + 1 = 2. The loops stop before timePassed reaches totalTime, so 4 is not sent
	/// from them.
	/// </summary>
	public void UpdateBuildingAndUpgradingAnimation(float timePassed, float totalTime) {
		var locksAmount = 3;
		var phase = Mathf.Floor(timePassed / (totalTime / locksAmount)) + 1;
		
		buildingAndUpgradingAnimator.SetInteger("phase", (int) phase);
	}

	/// <summary>
	/// The flag stays on for 0.1 s, long enough for the animator to pick it up, then is cleared so
	/// the effect can fire again.
	/// </summary>
	public IEnumerator PlayPerfectSubassemblyAnimation() {
		const string key = "perfect subassembly";
		standAnim.SetBool(key, true);
		float secondPlayWait = 0.1f;
		yield return new WaitForSeconds(secondPlayWait);
		standAnim.SetBool(key, false);
	}
	public void UpdateSubassemblyProgress(float progress) {
		// Mathf.Lerp clamps progress to 0..1; with minRange 0.2 and maxRange 0.8, progress 0.5
		// gives a fill of 0.5.
		subassemblyProgressImage.fillAmount = Mathf.Lerp(minRange, maxRange, progress);
	}
	public void UpdateAppearance() {
		// Sprites in "Sprites/Stands/stand N" are indexed by level, and no sprite is loaded once
		// level reaches maxLevel.
		if (stand.level < stand.maxLevel) {
			buildingAppearance.sprite = Resources.LoadAll<Sprite>("Sprites/Stands/stand " + stand.number)[stand.level];
		}
		SetLampPosition();
	}

	public IEnumerator UpdateBuildingUI() {
		InstantiateTimer();
		UpdateBuildingTimeLeft();
		
		yield return new WaitForSeconds(animSpeed / 2);
		// Waits until InstantiateBuildingAndUpgradingAnimation, called from VisualizeState, has
		// set the animator, since each pass below writes its phase.
		while (buildingAndUpgradingAnimator == null) {
			yield return null;
		}
		while (stand.buildingTimePassed < stand.finalBuildingTimeInSeconds) {
			
			UpdateBuildingTimeLeft();
			SetSkipCrystalsButtonText(stand.buildingTimePassed / stand.finalBuildingTimeInSeconds);
			UpdateBuildingAndUpgradingAnimation(stand.buildingTimePassed, stand.finalBuildingTimeInSeconds);
			yield return new WaitForSeconds(animSpeed);
		}
	}
	
	public void UpdateBuildingTimeLeft() {
		var leftTime = stand.finalBuildingTimeInSeconds - stand.buildingTimePassed;
		if (timerText != null) {
			timerText.text = DisplayedLeftTime.WithoutSquareBrackets(leftTime);
		}
	}

	public void UpdateUpgradingTimeLeft() {
		var leftTime = stand.upgradingTimeInSeconds - stand.upgradingTimePassed;
		if (timerText != null) {
			timerText.text = DisplayedLeftTime.WithoutSquareBrackets(leftTime);
		}
	}
	public IEnumerator UpdateUpgradingUI() {
		InstantiateTimer();
		UpdateUpgradingTimeLeft();
		// The production bar and worker animation are stopped because the stand cannot produce
		// while it is being upgraded.
		HideProgressbar();
		workerAnimation.StopWorkingAnimation();
		
		yield return new WaitForSeconds(animSpeed / 2);
		while (buildingAndUpgradingAnimator == null) {
			yield return null;
		}
		while (stand.upgradingTimePassed < stand.upgradingTimeInSeconds) {
			
			UpdateUpgradingTimeLeft();
			// Same loop as UpdateBuildingUI but driven by the upgrade's passed and total time.
			SetSkipCrystalsButtonText(stand.upgradingTimePassed / stand.upgradingTimeInSeconds);
			UpdateBuildingAndUpgradingAnimation(stand.upgradingTimePassed, stand.upgradingTimeInSeconds);
			yield return new WaitForSeconds(animSpeed);
		}
	}
}
