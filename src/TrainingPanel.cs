/*
 * Fills the worker training panel that PanelManager shows. ShowPanel stores the worker and passes
 * InformationInPanel as the fill callback. That callback finds child objects by path and caches
 * them in fields, then branches on whether the worker is training. While training, it wires the ad
 * and crystal skip buttons, shows the effect arrows and starts a coroutine that re-reads the time
 * left on each tick to update the text, the progress bar and the crystal skip price. Otherwise it
 * wires a Train button when the worker can train. The coroutine and helpers read the cached
 * fields, so InformationInPanel must run first.
 */
using System;
using System.Collections;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TrainingPanel : Singleton<TrainingPanel>
{
	[HideInInspector]
	public float updateTrainingFrequency = 1f;
	[HideInInspector]
	public int crystalsForSkip;
	private Worker worker;
	private GameObject accuracyArrow;
	private GameObject speedArrow;
	private GameObject strengthArrow;
	private GameObject wagesArrow;
	private GameObject trainingInProgress;
	private GameObject trainingIsNotInProgress;
	private TextMeshProUGUI trainingProgress;
	private Slider trainingProgressbar;
	private GameObject accuracyLockAtStart;
	private GameObject speedLockAtStart;
	private GameObject strengthLockAtStart;
	private GameObject accuracyLockAtHalf;
	private GameObject speedLockAtHalf;
	private GameObject strengthLockAtHalf;
	private Button watchAdButton;
	/// <summary>
	/// Full skip price at zero progress, used as the base for scaling crystalsForSkip.
	/// </summary>
	private int skipCrystalsPrice;
	private TextMeshProUGUI skipCrystalsPriceText;
	private PayButton skipCrystalsButton;

	public void ShowPanel(Worker workerToTrain, bool animation)
	{
		worker = workerToTrain;
		// The delegate stops this panel's coroutines, closes it and reopens it for the same worker
		// without animation, so the panel is rebuilt from the worker's current state.
		// RefreshWorkersPanel is passed as a later callback.
		Singleton<PanelManager>.Instance.ShowPanel(gameObject, "Szkolenie", Background.MediumToLarge, Panel.Training, animation, Direction.Left, InformationInPanel, delegate
		{
			StopAllCoroutines();
			Singleton<PanelManager>.Instance.TryToClosePanel(Panel.Training);
			ShowPanel(worker, false);
		}, null, null, RefreshWorkersPanel, false, false, false, animation);
	}

	private IEnumerator UpdateTrainingProgress()
	{
		// The condition is rechecked after each wait, so the loop ends on the first tick after
		// training stops.
		while (worker.trains)
		{
			float totalTime = (float)(worker.trainingInformation.endDate - worker.trainingInformation.startDate).TotalSeconds;
			float timeLeft = Singleton<HumanResources>.Instance.GetTrainingTimeLeft(worker);
            trainingProgress.text = Singleton<HumanResources>.Instance.GetTrainingText(timeLeft);
            // Example: a 100 s training with 25 s left gives (100 - 25) / 100 = 0.75.
            float progress = (totalTime - timeLeft) / totalTime;
			SetSkipCrystalsButtonText(progress);
			trainingProgressbar.value = progress;
			yield return new WaitForSeconds(updateTrainingFrequency);
		}
	}

	private void HideLocks()
	{
		HideLocksForCharacteristic(worker.characteristics.maxAccuracy, accuracyLockAtStart, accuracyLockAtHalf);
		HideLocksForCharacteristic(worker.characteristics.maxSpeed, speedLockAtStart, speedLockAtHalf);
		HideLocksForCharacteristic(worker.characteristics.maxStrength, strengthLockAtStart, strengthLockAtHalf);
	}

	private void HideArrows()
	{
		wagesArrow.SetActive(false);
		accuracyArrow.SetActive(false);
		speedArrow.SetActive(false);
		strengthArrow.SetActive(false);
	}

	private static void RefreshWorkersPanel()
	{
		Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.AllWorkers);
		Singleton<Tutorial>.Instance.TryToHide(TutorialStep.TrainingOfWorker);
	}

	private void SkipTrainingWithCrystals()
	{
		// HumanResources performs the crystal skip for the cached worker.
		Singleton<HumanResources>.Instance.SkipTrainingCrystals(worker);
	}

	private void SetSkipCrystalsButtonText(float progress)
	{
		// The price falls with progress and is rounded up. With a price of 20, progress 0.75 gives
		// ceil(5) = 5, and progress 0.99 gives ceil(0.2) = 1. The clamp keeps the result between 1
		// and the full price.
		crystalsForSkip = Convert.ToInt32(Mathf.Clamp(Mathf.CeilToInt((1f - progress) * skipCrystalsPrice), 1, skipCrystalsPrice));
		skipCrystalsPriceText.text = crystalsForSkip.ToString() + " " + Sprites.crystalsSprite;
		// The PayButton takes the price as an unsigned 64-bit value.
		skipCrystalsButton.price = Convert.ToUInt64(crystalsForSkip);
	}

	private void UpdateProgressbar(GameObject characteristic, int value)
	{
		Slider component = characteristic.transform.Find("Progressbar").GetComponent<Slider>();
		component.value = value;
		// The end marker stays visible only when the bar sits at its maximum.
		if (component.normalizedValue != 1f)
		{
			component.transform.Find("End").gameObject.SetActive(false);
		}
	}

	private void ShowArrows()
	{
		wagesArrow.SetActive(worker.trainingInformation.trainingEffects.willWagesIncrease);
		accuracyArrow.SetActive(worker.trainingInformation.trainingEffects.willAccuracyIncrease);
		speedArrow.SetActive(worker.trainingInformation.trainingEffects.willSpeedIncrease);
		strengthArrow.SetActive(worker.trainingInformation.trainingEffects.willStrengthIncrease);
	}

	private void InformationInPanel(GameObject panel)
	{
		// Runs as PanelManager's fill callback, and every field the other methods use is assigned
		// here.
		panel.transform.Find("Image/Worker image").GetComponent<Image>().sprite = Singleton<HumanResources>.Instance.GetWorkerSprite(worker);
		GameObject obj = panel.transform.Find("Worker information").gameObject;
		obj.transform.Find("Name").GetComponent<Text>().text = worker.name;
		obj.transform.Find("Available training").GetComponent<TextMeshProUGUI>().text = Singleton<HumanResources>.Instance.GetTrainingInformation(worker);
		obj.transform.Find("Perk").GetComponent<TextMeshProUGUI>().text = Singleton<HumanResources>.Instance.GetPerkInformation(worker);
		obj.transform.Find("Wages").GetComponent<TextMeshProUGUI>().text = Singleton<HumanResources>.Instance.GetWagesInformation(worker, false);
		wagesArrow = obj.transform.Find("Arrow").gameObject;
		GameObject accuracy = panel.transform.Find("Accuracy").gameObject;
		UpdateProgressbar(accuracy, worker.characteristics.accuracy);
		SetFields(accuracy, ref accuracyArrow, ref accuracyLockAtStart, ref accuracyLockAtHalf);
		GameObject speed = panel.transform.Find("Speed").gameObject;
		UpdateProgressbar(speed, worker.characteristics.speed);
		SetFields(speed, ref speedArrow, ref speedLockAtStart, ref speedLockAtHalf);
		GameObject strength = panel.transform.Find("Strength").gameObject;
		UpdateProgressbar(strength, worker.characteristics.strength);
		SetFields(strength, ref strengthArrow, ref strengthLockAtStart, ref strengthLockAtHalf);
		trainingInProgress = panel.transform.Find("Training in progress").gameObject;
		trainingProgress = trainingInProgress.transform.Find("Training progress").GetComponent<TextMeshProUGUI>();
		trainingProgressbar = panel.transform.Find("Training in progress/Training progressbar").GetComponent<Slider>();
		trainingIsNotInProgress = panel.transform.Find("Training not in progress").gameObject;
		HideLocks();
		if (worker.trains)
		{
			trainingInProgress.SetActive(true);
			trainingIsNotInProgress.SetActive(false);
			watchAdButton = trainingInProgress.transform.Find("Watch ad").GetComponent<Button>();
			// The skip is granted only inside the ad's completion callback, which also logs the
			// watched ad.
			watchAdButton.onClick.AddListener(delegate
			{
				Singleton<Ads>.Instance.ShowAd(delegate
				{
					Singleton<HumanResources>.Instance.SkipTrainingWatchAd(worker);
					AnalyticsEvents.EventsManagerMethods.OnAdWasWatched("Zakładka pracownicy - Pomiń szkolenie");
				}, true);
			});
			Button component = trainingInProgress.transform.Find("Currency").GetComponent<Button>();
			// The price depends on how many trainings the worker has completed.
			skipCrystalsPrice = Singleton<HumanResources>.Instance.GetSkipTrainingPriceInCrystals(worker.trainingInformation.amountOfTrainingCompleted);
			component.onClick.AddListener(SkipTrainingWithCrystals);
			skipCrystalsPriceText = component.transform.Find("Text").GetComponent<TextMeshProUGUI>();
			skipCrystalsPriceText.text = skipCrystalsPrice.ToString() + " " + Sprites.crystalsSprite;
			// The PayButton is added at runtime to the Currency button and then drives its
			// interactable state through the coroutine started below.
			skipCrystalsButton = component.gameObject.AddComponent<PayButton>();
			// Zero progress yields the full price, matching the text set just above.
			SetSkipCrystalsButtonText(0f);
			StartCoroutine(skipCrystalsButton.UpdateSetInteractable(PayButtonType.Crystals, updateTrainingFrequency));
			ShowArrows();
			StartCoroutine(UpdateTrainingProgress());
		}
		else
		{
			HideArrows();
			// A worker who cannot train gets no training controls at all.
			if (!worker.CanTrain())
			{
				trainingIsNotInProgress.SetActive(false);
			}
			else
			{
				Button trainButton = trainingIsNotInProgress.transform.Find("Train").GetComponent<Button>();
				trainButton.onClick.AddListener(delegate
				{
					Singleton<HumanResources>.Instance.StartTraining(worker);
				});
				trainButton.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("Szkól") + " " + DisplayedLeftTime.WithSquareBrackets(Singleton<HumanResources>.Instance.GetTrainingTime(worker.trainingInformation.amountOfTrainingCompleted));
				// Needs at least one available training as well as CanTrain.
				trainButton.interactable = ((worker.availableTraining > 0) && worker.CanTrain());
			}
		}
	}

	private void HideLocksForCharacteristic(int maxValue, GameObject lockAtStart, GameObject lockAtHalf)
	{
		// The locks reflect the characteristic's cap. A cap of 0 hides only the half lock. A cap
		// of half the maximum hides the start lock. A cap of the full maximum hides both. For
		// example, with a maximum of 10, a cap of 5 hides only the start lock. Any other cap
		// leaves both locks as they are.
		if (maxValue == 0)
		{
			lockAtHalf.SetActive(false);
		}
		else if (maxValue == Singleton<HumanResources>.Instance.maxTrainingCharacteristicsValue / 2)
		{
			lockAtStart.SetActive(false);
		}
		else if (maxValue == Singleton<HumanResources>.Instance.maxTrainingCharacteristicsValue)
		{
			lockAtHalf.SetActive(false);
			lockAtStart.SetActive(false);
		}
	}

	private void SetFields(GameObject characteristic, ref GameObject arrow, ref GameObject lockAtStart, ref GameObject lockAtHalf)
	{
		// The ref parameters write straight into the caller's arrow and lock fields for this
		// characteristic.
		arrow = characteristic.transform.Find("Arrow").gameObject;
		lockAtStart = characteristic.transform.Find("Progressbar/Lock at start").gameObject;
		lockAtHalf = characteristic.transform.Find("Progressbar/Lock at half").gameObject;
	}
}
