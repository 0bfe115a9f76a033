using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Congratulations : Singleton<Congratulations>
{
    /// <summary>
    /// Opens the congratulations panel through PanelManager and passes a callback that fills the
    /// panel in with SetupData once the panel object exists. onClosed runs from the close delegate,
    /// and the sound plays right after the show request.
    /// </summary>
    public void ShowPanel(CongratulationsType messageType, UnityAction onClosed = null, UnityAction onRewardGranted = null, bool persistent = false)
    {
        var panelManager = Singleton<PanelManager>.Instance;
        var self = gameObject;
        var title = "Gratulacje!";
        var background = Background.MediumOrange;
        var panel = Panel.Congratulations;
        var disableOverlay = true;
        Direction? direction = Direction.Left;
        // The closure captures messageType and onRewardGranted, so SetupData receives them when
        // PanelManager hands over the created panel object.
        UnityAction<GameObject> setupDataCallback = delegate(GameObject panelObject)
        {
            SetupData(panelObject, messageType, onRewardGranted);
        };
        panelManager.ShowPanel(self, title, background, panel, disableOverlay, direction, setupDataCallback, null, null, null, delegate
        {
            onClosed?.Invoke();
        }, false, false, persistent, true);
        Singleton<Sounds>.Instance.PlaySound(SoundName.CongratulationsAndAchievement);
    }

	/// <summary>
	/// Picks a localized message for each type and wires the OK button to close this panel. Any
	/// type not listed leaves the message empty.
	/// </summary>
	public void SetupData(GameObject manifest, CongratulationsType messageType, UnityAction onRewardGranted)
	{
		var message = string.Empty;
		switch (messageType)
		{
			case CongratulationsType.WholeProductionLine:
				message = LocalizationManager.GetTextTranslation("Wybudowałeś całą linię produkcyjną!");
				break;
			case CongratulationsType.CompanyWasEstablished:
				message = LocalizationManager.GetTextTranslation("Gratuluje, właśnie założyłeś spółkę!");
				break;
			case CongratulationsType.ReceivedMoneyAndCrystals:
			{
				// The reward callback fires when the panel is set up, not when it is closed.
				onRewardGranted?.Invoke();
				// The /1/ and /2/ placeholders are replaced after translation with formatted fixed
				// amounts of 500000 and 200 followed by sprite tags.
				message = LocalizationManager.GetTextTranslation("Otrzymałeś /1/ oraz /2/")
					.Replace("/1/", DisplayedAmount.GetDisplayedAmount(500000L) + " " + Sprites.moneySprite)
					.Replace("/2/", DisplayedAmount.GetDisplayedAmount(200L) + " " + Sprites.crystalsSprite);
				break;
			}
			case CongratulationsType.ReceivedCrystals:
				onRewardGranted?.Invoke();
				message = LocalizationManager.GetTextTranslation("Otrzymałeś /1/ kryształów")
					.Replace("/1/", DisplayedAmount.GetDisplayedAmount(
						Singleton<Notifications>.Instance.freeCrystalsReward));
				break;
		}

		// The panel needs children named exactly "Information" and "OK button". Find returns null
		// otherwise, and this line then throws.
		manifest.transform.Find("Information").GetComponent<TextMeshProUGUI>().text = message;
		manifest.transform.Find("OK button").GetComponent<Button>().onClick.AddListener(delegate
		{
			Singleton<PanelManager>.Instance.TryToClosePanel(Panel.Congratulations);
		});
	}
}
