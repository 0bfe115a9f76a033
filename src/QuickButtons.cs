/*
 * Fills three quick-buy buttons for a stand with material amounts and prices, and wires each click
 * to buy that amount through Storehouse. UpdateButtons recomputes the amounts from the stand's
 * current shortfall and hides the panel once nothing is missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuickButtons : MonoBehaviour
{
	public Button buttonLow;

	public Button buttonMedium;

	public Button buttonHigh;

	public Text buttonLowText;

	public Text buttonMediumText;

	public Text buttonHighText;

	public Stand stand;

	private void UpdateButton(int materialCount, Button button, Text buttonText, bool usePayButtons)
	{
		buttonText.text = materialCount.ToString();
		// Clearing old listeners keeps repeated refreshes from stacking handlers, which would make
		// one click buy several times.
		button.onClick.RemoveAllListeners();
		// The price is captured now, so a click pays this value even if prices change before it.
		int priceForBuyingMaterials = Singleton<Storehouse>.Instance.GetPriceForBuyingMaterials(stand.number, materialCount, withoutDiscounts: false);
		if (usePayButtons)
		{
			PayButton payButton = button.gameObject.GetComponent<PayButton>();
			if (payButton == null)
			{
				payButton = button.gameObject.AddComponent<PayButton>();
			}
			payButton.SetTypeAndPrice(PayButtonType.Money, priceForBuyingMaterials);
		}
		button.onClick.AddListener(delegate
		{
			if (Storehouse.canAddMaterialsWithQuickButton)
			{
				Singleton<Storehouse>.Instance.StartUpdateCanAddMaterialsWitQuickButton();
				Singleton<Storehouse>.Instance.AddRawMaterialsToStand(stand.number, materialCount, priceForBuyingMaterials);
				Singleton<Tutorial>.Instance.TryToHide(TutorialStep.BuildingOfStand1);
			}
		});
	}

	public void Show()
	{
		base.gameObject.SetActive(true);
		// Activation must come first, because UpdateButtons returns early while the object is
		// inactive.
		UpdateButtons(true);
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}

	public void UpdateButtons(bool usePayButtons)
	{
		if (!base.gameObject.activeInHierarchy)
		{
			return;
		}
		int materialsOnStand = Singleton<Storehouse>.Instance.GetMaterialsOnStand(stand.number);
		// Example: 10 required, 3 on stand gives low 7, medium 50, high 150.
		int missingMaterials = stand.materialsRequiredToBuildSubassembly - materialsOnStand;
		if (missingMaterials <= 0)
		{
			Hide();
			return;
		}
		int mediumAmount = 5 * stand.materialsRequiredToBuildSubassembly;
		int highAmount = mediumAmount * 3;
		UpdateButton(missingMaterials, buttonLow, buttonLowText, usePayButtons);
		UpdateButton(mediumAmount, buttonMedium, buttonMediumText, usePayButtons);
		UpdateButton(highAmount, buttonHigh, buttonHighText, usePayButtons);
	}
}
