/*
 * Builds and wires the staff overview panel. When PanelManager opens it, the setup callback hooks
 * the panel's buttons and fills one container per child of "Mask/Content". Each child is matched
 * by sibling index to a production stand or, past the last stand, to the "Konserwator" slot. A
 * slot with a worker shows portrait, texts and buttons, plus a coroutine that refreshes training
 * status until the container is destroyed; an empty slot gets a recruit button. Buying training
 * points spends crystals, raises every employed worker's available training and asks PanelManager
 * to refresh the panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AllWorkersPanel : Singleton<AllWorkersPanel> {
	/// <summary>
	/// Seconds between training-status refreshes in UpdateWorkerContainer.
	/// </summary>
	private float waitTime = 1f;
	/// <summary>
	/// Crystal price of one training-point purchase, used both for the PayButton's displayed price
	/// and for the amount subtracted, so the two stay equal.
	/// </summary>
	private int costOfTrainingPoints = 20;

	public void ShowPanel(bool sound)
	{
		// The second callback rebuilds the panel by closing it and calling ShowPanel without
		// sound; the callback after the two nulls saves HumanResources data.
		Singleton<PanelManager>.Instance.ShowPanel(gameObject, "Dział personalny", Background.Large, Panel.AllWorkers, sound, Direction.Left, x =>
		{
			StartCoroutine(Singleton<PanelManager>.Instance.SetScrollRect(Panel.AllWorkers, x.transform.Find("Mask").GetComponent<ScrollRect>(), false, false));
			x.transform.Find("Explanation of perks").GetComponent<Button>().onClick.AddListener(Singleton<ExplanationOfPerksPanel>.Instance.ShowPanel);
			x.transform.Find("TechnologiesButton").GetComponent<Button>().onClick.AddListener(OpenTechnologiesPanel);

			PayButton button = x.transform.Find("BuyTrainingPointsButton").GetComponent<PayButton>();
			button.SetTypeAndPrice(PayButtonType.Crystals, costOfTrainingPoints);
			button.Button.onClick.AddListener(() =>
			{
				// Crystals are taken first, then every employed worker gains one training point
				// and the purchase is reported to analytics.
				Player.SubtractCrystals(costOfTrainingPoints);
				AddTrainingPointsToAllWorkers();
				AnalyticsEvents.EventsManagerMethods.OnTrainingPointsBought();
			});
			button.GetComponentInChildren<TextMeshProUGUI>().text = costOfTrainingPoints + " " + Sprites.crystalsSprite;
			InformationPanel(x);
		}, x =>
		{
			Singleton<PanelManager>.Instance.TryToClosePanel(Panel.AllWorkers);
			ShowPanel(false);
		}, null, null, () => { HumanResources.Save(); }, false, false, false, sound);
		Singleton<Tutorial>.Instance.TryToHide(TutorialStep.RepairOfStand);
	}

	private void OpenTechnologiesPanel()
	{
		Singleton<BonusesPanel>.Instance.FocusWindowOnBonus("Szybsi pracownicy - permanentnie");
	}

	private void InformationPanel(GameObject container)
	{
		foreach (Transform standContainer in container.transform.Find("Mask/Content"))
		{
			// A child's sibling index doubles as its stand index: with numberOfStands 3, children
			// 0 to 2 show stands and child 3 shows "Konserwator".
			int siblingIndex = standContainer.GetSiblingIndex();
			bool productionStandDoesNotExist = siblingIndex >= Singleton<ProductionController>.Instance.numberOfStands;
			string standId = productionStandDoesNotExist ? "Konserwator" : Singleton<ProductionController>.Instance.stands[siblingIndex].standName;

			standContainer.Find("Title").GetComponent<TextMeshProUGUI>().text = productionStandDoesNotExist 
				? LocalizationManager.GetTextTranslation("Konserwator") 
				: LocalizationManager.GetTextTranslation("Stanowisko - " + standId);

			Worker worker = Singleton<HumanResources>.Instance.WorkerWasEmployedOnStand(standId);
			if (worker != null)
			{
				standContainer.Find("No worker").gameObject.SetActive(false);
				GameObject workerContainer = standContainer.Find("Worker employed").gameObject;
				workerContainer.SetActive(true);
				InformationInEmployedWorkerContainer(worker, workerContainer);
			}
			else
			{
				// The recruit button passes the captured standId, so the maintenance slot recruits
				// for "Konserwator".
				Button recruitButton = standContainer.Find("No worker/Employ").GetComponent<Button>();
				recruitButton.onClick.AddListener(() => { Singleton<HumanResources>.Instance.RecruitmentDepartment(standId); });
				// The maintenance slot is only recruitable once the stand before it is built: with
				// 3 stands, child 3 checks stands[2].
				recruitButton.interactable = productionStandDoesNotExist
					? Singleton<ProductionController>.Instance.stands[siblingIndex - 1].WasBuilt()
					: Singleton<ProductionController>.Instance.stands[siblingIndex].WasBuilt();
			}
		}
	}

	private void InformationInEmployedWorkerContainer(Worker worker, GameObject container)
	{
		container.transform.Find("Image/Worker image").GetComponent<Image>().sprite = Singleton<HumanResources>.Instance.GetWorkerSprite(worker);
		FlashAnimation(worker, container);

		GameObject information = container.transform.Find("Information").gameObject;
		information.transform.Find("Worker name").GetComponent<Text>().text = worker.name;
		information.transform.Find("Available training").GetComponent<TextMeshProUGUI>().text = Singleton<HumanResources>.Instance.GetTrainingInformation(worker);
		information.transform.Find("Perk").GetComponent<TextMeshProUGUI>().text = Singleton<HumanResources>.Instance.GetPerkInformation(worker);
		information.transform.Find("Wages").GetComponent<TextMeshProUGUI>().text = Singleton<HumanResources>.Instance.GetWagesInformation(worker, true);

		GameObject buttons = container.transform.Find("Buttons").gameObject;
		buttons.transform.Find("Dismiss").GetComponent<Button>().onClick.AddListener(() => { Singleton<DismissPanel>.Instance.ShowPanel(worker); });
		Button trainingButton = buttons.transform.Find("Training").GetComponent<Button>();
		// Maintenance workers lose the training button and get no refresh coroutine.
		if (worker.IsMaintenancePerson())
		{
			Destroy(trainingButton.gameObject);
		}
		else
		{
			trainingButton.onClick.AddListener(() => { Singleton<TrainingPanel>.Instance.ShowPanel(worker, true); });
			StartCoroutine(UpdateWorkerContainer(worker, container));
		}
	}

	private void FlashAnimation(Worker worker, GameObject container)
	{
		// The flash plays once per worker id; the ids are kept in HumanResources.data, so it does
		// not replay when the panel is reopened.
		if (HumanResources.data.workersForWhomFlashAnimationWasShown.Contains(worker.id)) return;
		HumanResources.data.workersForWhomFlashAnimationWasShown.Add(worker.id);
		container.transform.Find("Image/Flash").GetComponent<Animator>().enabled = true;
	}

	private IEnumerator UpdateWorkerContainer(Worker worker, GameObject container)
	{
		Text text = container.transform.Find("Image/Training in progress").GetComponent<Text>();
		// Unity's overloaded equality makes a destroyed GameObject compare equal to null, so the
		// loop ends once this container is destroyed.
		while (!WasClosed(container))
		{
			// The label is hidden whenever the worker is not training and shows the remaining time
			// while training is in progress.
			text.gameObject.SetActive(worker.trains);
			if (worker.trains)
			{
				float trainingTimeLeft = Singleton<HumanResources>.Instance.GetTrainingTimeLeft(worker);
				text.text = Singleton<HumanResources>.Instance.GetTrainingText(trainingTimeLeft);
			}
			yield return new WaitForSeconds(waitTime);
		}
	}

	private bool WasClosed(GameObject container)
	{
		return container == null;
	}

	private void AddTrainingPointsToAllWorkers()
	{
		List<Worker> employedWorkers = HumanResources.data.employedWorkers;
		for (int i = 0; i < employedWorkers.Count; i++)
		{
			employedWorkers[i].availableTraining++;
		}
		// Refreshing rebuilds the containers so the training texts show the new counts.
		Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.AllWorkers);
	}
}
