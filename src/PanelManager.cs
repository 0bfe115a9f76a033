/*
 * Opens and closes the game's modal panels by instantiating prefabs from Resources, and keeps one
 * PanelContainer record per panel type in a list. ShowPanel can build up to three objects for a
 * panel: a background behind it, an optional titled frame with a close button, and the panel
 * prefab found through panelFileNames. It stores the panel's callbacks in the record and moves the
 * record to the end of the list, while TryToClosePanel destroys the objects, runs the close
 * callback and moves the record to the front. Because of that ordering, the last record is the
 * newest open panel, and only its background behind is left active. While any panel is open,
 * CameraSettings.canScroll and ParkingProgressbar.canTap are cleared.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Closed records stay in the list with null object references, so a panel shown again reuses its
/// stored scroll rect and scroll position.
/// </summary>
public class PanelManager : Singleton<PanelManager> {
	/// <summary>
	/// Animator bool that StartPulseNotLoopAnimation turns off and then on again.
	/// </summary>
	const string pulseNotLoopName = "Pulse not loop";
	/// <summary>
	/// Child name searched under the background frame, both when wiring the button in ShowPanel and
	/// in GetCloseButton.
	/// </summary>
	const string closeButtonName = "Close button";
	const float QuickRefreshPanelInSeconds = 2f;
	//------------------------------------------------------------------------------------------------------------//
	List<PanelContainer> panels = new List<PanelContainer>();
	/// <summary>
	/// Maps each panel type to its prefab path under "Panels/" in Resources.
	/// </summary>
	Dictionary<Panel, string> panelFileNames = new Dictionary<Panel, string>();

	void Start() {
		// ShowPanel may call Start before Unity does, and without this guard a second fill would
		// throw, because Dictionary.Add rejects duplicate keys.
		if (panelFileNames.Count != 0)
			return;
		panelFileNames.Add(Panel.LoadSaveFromCloudQuestion, "Settings/Load Save from cloud question");

		panelFileNames.Add(Panel.RawMaterials, "Raw materials/Panel container");

		panelFileNames.Add(Panel.Mailbox, "Mailbox/Panel container");

		panelFileNames.Add(Panel.Map, "Information/Map");

		panelFileNames.Add(Panel.AllWorkers, "Human resources/All workers");
		panelFileNames.Add(Panel.ExplanationOfPerks, "Human resources/Explanation of perks panel");
		panelFileNames.Add(Panel.RecruitmentDepartment, "Human resources/Recruitment Department");
		panelFileNames.Add(Panel.Dismiss, "Human resources/Dismissal panel");
		panelFileNames.Add(Panel.Transfer, "Human resources/Transfer panel");
		panelFileNames.Add(Panel.Training, "Human resources/Training panel");

		panelFileNames.Add(Panel.AllCars, "Production/All cars");
		panelFileNames.Add(Panel.UpgradesOfCar, "Production/Upgrades of car");

		panelFileNames.Add(Panel.SelectTask, "Tasks/Select task");
		panelFileNames.Add(Panel.TaskSelected, "Tasks/Task selected");
		panelFileNames.Add(Panel.WaitingForNewTask, "Tasks/Waiting for a new task");

		panelFileNames.Add(Panel.DailyLogin, "Daily login/Panel container");

		panelFileNames.Add(Panel.Achievements, "Achievements/Panel container");

		panelFileNames.Add(Panel.Bonuses, "Bonuses/Panel container");

		panelFileNames.Add(Panel.BuyingCrystals, "Buying crystals/Panel container");

		panelFileNames.Add(Panel.PrestigeState, "Prestige/State panel");

		panelFileNames.Add(Panel.BuildStand, "Build or upgrade building/Build stand");
		panelFileNames.Add(Panel.UpgradeStand, "Build or upgrade building/Upgrade stand");
		panelFileNames.Add(Panel.UpgradeParking, "Build or upgrade building/Upgrade parking");
		panelFileNames.Add(Panel.UpgradeStorehouse, "Build or upgrade building/Upgrade storehouse");

		panelFileNames.Add(Panel.Settings, "Settings/Panel container");
		panelFileNames.Add(Panel.Bankruptcy, "Bankruptcy/Panel container");
		panelFileNames.Add(Panel.ReportProblem, "Settings/Report problem");
		panelFileNames.Add(Panel.ReportProblemResult, "Settings/Report problem result");
		panelFileNames.Add(Panel.SaveGameCloudInformation, "Settings/Save game cloud information");
		panelFileNames.Add(Panel.LeavingGame, "Settings/Leaving game panel");

		panelFileNames.Add(Panel.NoInternetConnection, "Information/No internet connection");
		panelFileNames.Add(Panel.ProblemWithServer, "Information/Problem with server");
		panelFileNames.Add(Panel.ProblemWithAccount, "Information/Problem with account");

		panelFileNames.Add(Panel.PowerupInfo, "Powerups/Powerup info");
		panelFileNames.Add(Panel.DoublePowerup, "Powerups/Double powerup");

		panelFileNames.Add(Panel.Merchant, "Merchant/Panel");

		panelFileNames.Add(Panel.Congratulations, "Information/Congratulations");

		panelFileNames.Add(Panel.OfflineIncome, "Offline income/Panel container");

		panelFileNames.Add(Panel.SceneLoading, "Loading/Scene loading container");

		panelFileNames.Add(Panel.WaitingForServerResponse, "Loading/Waiting for server response container");

		panelFileNames.Add(Panel.RedeemCode, "Buying crystals/Redeem code");

		panelFileNames.Add(Panel.QuickUpgrades, "Quick upgrades/Panel container");

		panelFileNames.Add(Panel.PiggyBank, "Piggy bank/Panel container");

		panelFileNames.Add(Panel.ExpressLine, "Express line/Panel container");

		panelFileNames.Add(Panel.GreatOffer, "Great offer/Panel container");

		panelFileNames.Add(Panel.Scientists, "Scientists/Panel container");

		// Only the entry count is checked: every enum value except Panel.Hidden needs a path,
		// because Hidden never looks up a prefab. An enum member added without an entry makes the
		// counts differ and throws here.
		if (panelFileNames.Count != (System.Enum.GetNames(typeof(Panel)).Length - 1))
			throw new System.Exception("panelFileNames dictionary does not have all file names.");
	}
	//------------------------------------------------------------------------------------------------------------//
	// Shows panel.

	public void ShowPanel(GameObject parent, string titleTerm, Background background, Panel panel, bool animation, Direction? startDirection, UnityAction<GameObject> setPanelState = null, UnityAction<GameObject> refreshPanel = null, UnityAction<GameObject> refreshInformationInPanel = null, UnityAction onShowPanel = null, UnityAction onClosePanel = null, bool makePanelSemiInvisible = false, bool hideCloseButton = false, bool runIfNoOtherPanelIsVisible = false, bool logPanelAsShown = true){
		// Fills the map lazily if a panel is requested before Unity has run Start.
		if (panelFileNames.Count == 0)
			Start();

		// The call is deferred to a coroutine that passes the same arguments back into ShowPanel
		// once nothing else is open.
		if (runIfNoOtherPanelIsVisible && IsAnyPanelVisible()){
			StartCoroutine(ShowPanelWhenNoOtherPanelIsVisible(parent, titleTerm, background, panel, animation, startDirection, setPanelState, refreshPanel, refreshInformationInPanel, onShowPanel, onClosePanel, makePanelSemiInvisible, hideCloseButton, runIfNoOtherPanelIsVisible, logPanelAsShown));
			return;
		}

		// An open background-only entry (Panel.Hidden) is replaced by the new panel, except for
		// the server-wait indicator, which is shown on top of it.
		if (panel != Panel.WaitingForServerResponse)
			TryToClosePanel(Panel.Hidden);

		// Created on every call, Panel.Hidden included, and its presence is what IsPanelVisible
		// treats as the panel being open.
		GameObject backgroundBehindPanelGameObject = Instantiate(Resources.Load("Panels/Background/Background behind panel"), parent.transform) as GameObject;

		GameObject backgroundGameObject = (background != Background.Hidden) ? Instantiate(Resources.Load("Panels/Background/" + background.ToString()), parent.transform) as GameObject : null;

		// The title goes into the frame's "Title" child, so a title term needs a background other
		// than Hidden.
		if (!string.IsNullOrEmpty(titleTerm))
			backgroundGameObject.transform.Find("Title").GetComponent<TMPro.TextMeshProUGUI>().text = I2.Loc.LocalizationManager.GetTextTranslation(titleTerm);

		if (background != Background.Hidden){
			Button closeButton = backgroundGameObject.transform.Find(closeButtonName).GetComponent<Button>();
			if (hideCloseButton)
				closeButton.gameObject.SetActive(false);
			else
				closeButton.onClick.AddListener(delegate {TryToClosePanel(panel);});
		}

		// For Panel.Hidden no prefab is loaded, so setPanelState receives null.
		GameObject panelGameObject = (panel != Panel.Hidden) ? Instantiate(Resources.Load("Panels/" + panelFileNames[panel]), parent.transform) as GameObject : null;

		// Reusing an existing record keeps its scroll rect and saved scroll position from an
		// earlier showing, while the objects and callbacks are overwritten below.
		PanelContainer panelContainer = panels.Any(x => x.type == panel) ? panels.First(x => x.type == panel) : new PanelContainer();
		panelContainer.type = panel;
		panelContainer.panelGameObjectsContainer.backgroundBehindPanel = backgroundBehindPanelGameObject;
		panelContainer.panelGameObjectsContainer.panelBackground = backgroundGameObject;
		panelContainer.panelGameObjectsContainer.panel = panelGameObject;
		panelContainer.refreshPanel = refreshPanel;
		panelContainer.refreshInformationInPanel = refreshInformationInPanel;
		panelContainer.onClosePanel = onClosePanel;

		// Removing and re-adding moves the record to the end of the list, so it counts as the
		// newest panel and the list keeps one record per type.
		panels.Remove(panels.FirstOrDefault(x => x.type == panel));
		panels.Add(panelContainer);

		// Turns on only this panel's background behind and hides the ones under it.
		UpdateBackgroundsForPanel();

		if (setPanelState != null)
			setPanelState(panelGameObject);

		// Alpha 0 makes the panel fully transparent but leaves it in the hierarchy.
		if (makePanelSemiInvisible){
			CanvasGroup canvasGroup = panelGameObject.AddComponent<CanvasGroup>();
			canvasGroup.alpha = 0f;
		}

		// With animation, onShowPanel is handed to the PanelAnimation coroutine; without it, the
		// callback runs at once.
		if (animation)
			StartCoroutine(Singleton<PanelAnimation>.Instance.Animation(backgroundGameObject, panelGameObject, startDirection, onShowPanel));
		else if (onShowPanel != null)
			onShowPanel();

		// The panel just added counts as visible, so this call turns scrolling and parking taps
		// off.
		ToggleScrollingScreenAndParkingProgressbarButton(!IsAnyPanelVisible());

		// The enum name is turned into plain text for analytics, for example Panel.RawMaterials is
		// logged as "Raw materials".
		if (logPanelAsShown && panel != Panel.Hidden && panel != Panel.BuyingCrystals)
			AnalyticsEvents.EventsManagerMethods.OnPanelWasShown(CamelCaseToNormalText(panel.ToString()));
	}
	//------------------------------------------------------------------------------------------------------------//
	// Shows background behind panel without panel.

	public void ShowOnlyBackgroundForPanel(GameObject parent){
		// Registers a background-only entry as Panel.Hidden. It blocks scrolling like any panel,
		// and the next ShowPanel closes it.
		ShowPanel(parent, string.Empty, Background.Hidden, Panel.Hidden, false, null, null, null, null, null, null, false, false, false, true);
	}
	//------------------------------------------------------------------------------------------------------------//
	IEnumerator ShowPanelWhenNoOtherPanelIsVisible(GameObject parent, string titleTerm, Background background, Panel panel, bool animation, Direction? startDirection, UnityAction<GameObject> setPanelState = null, UnityAction<GameObject> refreshPanel = null, UnityAction<GameObject> refreshInformationInPanel = null, UnityAction onShowPanel = null, UnityAction onClosePanel = null, bool makePanelSemiInvisible = false, bool hideCloseButton = false, bool runIfNoOtherPanelIsVisible = false, bool logPanelAsShown = true){
		// Polls once per frame. ShowPanel checks the condition again, so if another panel opens in
		// the same frame, the request waits again.
		while (IsAnyPanelVisible())
			yield return null;

		ShowPanel(parent, titleTerm, background, panel, animation, startDirection, setPanelState, refreshPanel, refreshInformationInPanel, onShowPanel, onClosePanel, makePanelSemiInvisible, hideCloseButton, runIfNoOtherPanelIsVisible, logPanelAsShown);
	}
	//------------------------------------------------------------------------------------------------------------//
	// Closing panel.

	public void TryToClosePanel(Panel panel){
		// Does nothing for a type that was never shown or is already closed.
		if (IsPanelVisible(panel) == false)
			return;

		PanelContainer panelContainer = panels.First(x => x.type == panel);

		// Saves the scroll position so SetScrollRect can restore it the next time the panel is
		// shown.
		if (panelContainer.scrollRect != null)
			panelContainer.verticalNormalizedPosition = panelContainer.scrollRect.verticalNormalizedPosition;

		// The callback runs before the objects are destroyed, so it can still read them.
		if (panelContainer.onClosePanel != null)
			panelContainer.onClosePanel();

		PanelGameObjectsContainer panelGameObjectsContainer = panelContainer.panelGameObjectsContainer;
		Destroy(panelGameObjectsContainer.backgroundBehindPanel);
		Destroy(panelGameObjectsContainer.panelBackground);
		Destroy(panelGameObjectsContainer.panel);
		// Nulling the references is what marks the panel as closed right away, since Unity's
		// Destroy only takes effect at the end of the frame.
		panelGameObjectsContainer.backgroundBehindPanel = null;
		panelGameObjectsContainer.panelBackground = null;
		panelGameObjectsContainer.panel = null;
		panelContainer.panelGameObjectsContainer = panelGameObjectsContainer;

		// The closed record moves to the front, which keeps its saved scroll data and leaves the
		// newest open panel last.
		panels.Remove(panelContainer);
		panels.Insert(0, panelContainer);

		UpdateBackgroundsForPanel();

		// Scrolling and parking taps come back only when the last open panel closes.
		if (!IsAnyPanelVisible())
			ToggleScrollingScreenAndParkingProgressbarButton(true);
	}
	//------------------------------------------------------------------------------------------------------------//
	// Refreshing panel after x seconds.

	public IEnumerator TryToRefreshPanel(Panel panel, float seconds){
		// Must be started with StartCoroutine. If the panel closes before the delay ends, the
		// refresh does nothing.
		yield return new WaitForSeconds(seconds);

		TryToRefreshPanel(panel);
	}
	//------------------------------------------------------------------------------------------------------------//
	// Refreshing panel.

	public void TryToRefreshPanel(Panel panel){
		// Refreshing only happens while the panel is open, and the callback receives the panel's
		// prefab instance.
		if (IsPanelVisible(panel)){
			PanelContainer panelContainer = panels.First(x => x.type == panel);
			if (panelContainer.refreshPanel != null)
				panelContainer.refreshPanel(panelContainer.panelGameObjectsContainer.panel);
		}
	}
	//------------------------------------------------------------------------------------------------------------//
	// Refreshing information in panel.
	
	public void TryToRefreshInformationInPanel(Panel panel){
		// Same check as TryToRefreshPanel, but it calls the separate information callback stored
		// by ShowPanel.
		if (IsPanelVisible(panel)){
			PanelContainer panelContainer = panels.First(x => x.type == panel);
			if (panelContainer.refreshInformationInPanel != null)
				panelContainer.refreshInformationInPanel(panelContainer.panelGameObjectsContainer.panel);
		}
	}
	//------------------------------------------------------------------------------------------------------------//
	// Setting scroll rect of a panel.

	public IEnumerator SetScrollRect(Panel panel, ScrollRect scrollRect, bool save = true, bool reset = false){
		// Needs a record from an earlier ShowPanel, or First throws InvalidOperationException.
		// Storing the scroll rect lets TryToClosePanel save its position later.
		var panelContainer = panels.First(x => x.type == panel);
		panelContainer.scrollRect = scrollRect;

		// With save the stored position is applied one frame later. Without it, the position is
		// applied on the coroutine's first step.
		if (save)
			yield return null;

		// In Unity's ScrollRect, 1 is the top of the content.
		if (reset)
			panelContainer.verticalNormalizedPosition = 1f;

		scrollRect.verticalNormalizedPosition = panelContainer.verticalNormalizedPosition;
	}
	//------------------------------------------------------------------------------------------------------------//
	public IEnumerator SetScrollRect(ScrollRect scrollRect, float verticalNormalizedPosition){
		// Waits one frame, then applies the given position, where 0 is the bottom and 1 is the
		// top.
		yield return null;
		scrollRect.verticalNormalizedPosition = verticalNormalizedPosition;
	}
	//------------------------------------------------------------------------------------------------------------//
	// Scrolling or parking are disabled when any panel is visible.

	void ToggleScrollingScreenAndParkingProgressbarButton(bool canScrollAndPark){
		// Static flags on other classes, which they check before allowing a scroll or a tap.
		CameraSettings.canScroll = canScrollAndPark;
		ParkingProgressbar.canTap = canScrollAndPark;
	}
	//------------------------------------------------------------------------------------------------------------//
	// Camel case flows into plain text.
	string CamelCaseToNormalText(string camelCase){
		// \B skips the first letter, so "LoadSaveFromCloudQuestion" becomes "Load Save From Cloud
		// Question".
		camelCase = Regex.Replace(camelCase, "(\\B[A-Z])", " $1");
		// Dropping empty entries means extra spaces never become empty words.
		string[] words = camelCase.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
		// All words except the first are lowercased, giving "Load save from cloud question".
		for(int i = 1; i < words.Length; i++)
			words[i] = words[i].ToLower();
		camelCase = string.Empty;
		// Joins the words with single spaces; an empty input gives an empty string.
		for(int i = 0; i < words.Length; i++){
			camelCase += words[i];
			if (i != words.Length - 1)
				camelCase += " ";
		}
		return camelCase;
   }
	//------------------------------------------------------------------------------------------------------------//
	// Info about visibility of the panel in hierarchy.
	
	public bool IsPanelVisible(Panel panel){
		// A type counts as open only when it has a record and that record still holds its
		// background-behind object.
		return panels.Any(x => x.type == panel) && panels.First(x => x.type == panel).panelGameObjectsContainer.backgroundBehindPanel != null;
	}
	//------------------------------------------------------------------------------------------------------------//
	// Is any panel is visible.

	public bool IsAnyPanelVisible(){
		return panels.Any(x => IsPanelVisible(x.type));
	}
	//------------------------------------------------------------------------------------------------------------//
	// Only the background behind the last opened panel is active.

	void UpdateBackgroundsForPanel(){
		// Depends on the list order kept by ShowPanel and TryToClosePanel. The list is never empty
		// here, because every caller has just added or inserted a record.
		foreach(PanelContainer panelContainer in panels){
			if (panelContainer.panelGameObjectsContainer.backgroundBehindPanel != null)
				panelContainer.panelGameObjectsContainer.backgroundBehindPanel.SetActive(panelContainer.type == panels.Last().type);
		}
	}
	//------------------------------------------------------------------------------------------------------------//
	// Getting close button of a panel.

	public Button GetCloseButton(Panel panel){
		// Works only while the panel is open with a background frame. For a closed panel or
		// Background.Hidden, the frame reference is null.
		return panels.First(x => x.type == panel).panelGameObjectsContainer.panelBackground.transform.Find(closeButtonName).GetComponent<Button>();
	}
	//------------------------------------------------------------------------------------------------------------//
	// Enabling pulsing animation that is working not in loop.

	public IEnumerator StartPulseNotLoopAnimation(Animator animator){
		// The bool is cleared, the scale is reset to 1 a frame later, and the bool is set true on
		// the next frame, so the animator sees a fresh false-to-true change. Each step checks for
		// null because the animator may be destroyed between frames.
		if (animator != null) animator.SetBool(pulseNotLoopName, false);
		yield return null;
		if (animator != null) animator.transform.localScale = new Vector3(1f, 1f, 1f);
		yield return null;
		if (animator != null) animator.SetBool(pulseNotLoopName, true);
	}
}
