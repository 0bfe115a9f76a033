/*
 * Checks a typed code against a fixed code and grants crystals on a match. ShowPanel opens the
 * panel through PanelManager, and its setup callback finds the child widgets by name and wires
 * their events. On Confirm, a matching code adds crystals, swaps the input for a reward message,
 * saves the collected flag through Player and notifies BuyingCrystalsPanel. A wrong code shows a
 * red message, which is cleared when the next edit ends. Start must run before a correct code is
 * entered, because it loads data.
 */
using AnalyticsEvents;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class RedeemCode : Singleton<RedeemCode>
{
	private TextMeshProUGUI resultText;
	private InputField inputField;
	private Button confirmButton;
	private TextMeshProUGUI rewardText;
	private bool showResultInCorrectColor;
	private const int PRIZE_VALUE = 1000;
	private const string CODE = "PGA2018";
	private RedeemCodeData data;

	public void ShowPanel()
	{
		PanelManager.Instance.ShowPanel
		(gameObject, string.Empty, Background.SmallRectangular, Panel.RedeemCode, false, null,
		(panelGameObject) =>
		{
			// The lookups use exact child names, so renaming a child in the panel makes setup
			// throw.
			resultText = panelGameObject.transform.Find("Enter code").GetComponent<TextMeshProUGUI>();
			inputField = panelGameObject.transform.Find("InputField").GetComponent<InputField>();
			inputField.onEndEdit.AddListener(OnCodeImputFieldValueChanged);
			confirmButton = panelGameObject.transform.Find("Confirm").GetComponent<Button>();
			confirmButton.onClick.AddListener(OnConfirmButtonPressed);
			rewardText = panelGameObject.transform.Find("You have received crystals").GetComponent<TextMeshProUGUI>();
		},
		null, null, null, null, false, false, false, true
		);
	}

	void Start()
	{
		data = Player.Instance.redeemCodeData;
	}

	public bool CanRewardBeCollected()
	{
		return false;
	}

	private void OnConfirmButtonPressed()
	{
		if (inputField.text.Equals(CODE))
		{
			OnCodeIsCorrect();
		}
		else
		{
			showResultInCorrectColor = true;
			resultText.text = I2.Loc.LocalizationManager.GetTextTranslation("Kod jest nieprawidłowy") + ".";
			resultText.color = Color.red;
		}
	}

	private void OnCodeIsCorrect
	()
	{
		Player.AddCrystals(PRIZE_VALUE, SourceOfCrystalEarnings.RedeemCode);
		resultText.gameObject.SetActive(false);
		rewardText.gameObject.SetActive(true);
		// The /1/ placeholder becomes a line break plus the formatted prize, which puts the amount
		// on its own line.
		rewardText.text = I2.Loc.LocalizationManager.GetTextTranslation("Otrzymałeś /1/ kryształów").Replace("/1/", "\n" + DisplayedAmount.GetDisplayedAmountWithSpaces(PRIZE_VALUE));
		inputField.gameObject.SetActive(false);
		confirmButton.gameObject.SetActive(false);
		Sounds.Instance.PlaySound(SoundName.CongratulationsAndAchievement);
		data.rewardWasCollected = true;
		Player.Instance.SaveRedeemCode(data);
		BuyingCrystalsPanel.Instance.OnCodeRewardCannotBeCollected();
	}

	private void OnCodeImputFieldValueChanged(string arg0)
	{
		if (showResultInCorrectColor)
		{
			resultText.text = string.Empty;
		}
	}
}
