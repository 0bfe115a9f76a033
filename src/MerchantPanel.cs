/*
 * Offers to buy a random share of the parked cars for their combined price. ShowPanel picks the
 * cars and the price first, then has PanelManager show the panel. PanelManager is passed
 * InitPanel, which fills in the offer text and wires the buttons, and OnClosePanel, which hides
 * the merchant. Yes closes the panel and accepts the offer, while No only closes it.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MerchantPanel : Singleton<MerchantPanel>
{
	[HideInInspector]
	public bool isVisible;

	private List<ParkingCar> offeredCars;

	private long offerPrice;

	private void InitPanel(GameObject panelObject)
	{
		((TMP_Text)((Component)panelObject.transform.Find("Offer")).GetComponent<TextMeshProUGUI>()).text = GetOfferText();
		((UnityEvent)((Component)panelObject.transform.Find("Yes")).GetComponent<Button>().onClick).AddListener((UnityAction)delegate
		{
			Singleton<PanelManager>.Instance.TryToClosePanel(Panel.Merchant);
			AcceptOffer();
		});
		Button.ButtonClickedEvent onClick = ((Component)panelObject.transform.Find("No")).GetComponent<Button>().onClick;
		((UnityEvent)onClick).AddListener((UnityAction)delegate
		{
			Singleton<PanelManager>.Instance.TryToClosePanel(Panel.Merchant);
		});
	}

	public void ShowPanel()
	{
		// The fraction is drawn between 0.1 and 0.5, so the offer covers a random share of the
		// parked cars; both fields must be set here before InitPanel builds the text.
		offeredCars = Singleton<Parking>.Instance.GetRandomParkingCars(UnityEngine.Random.Range(0.1f, 0.5f));
		offerPrice = Singleton<Parking>.Instance.GetPriceOfCars(offeredCars);
		Singleton<PanelManager>.Instance.ShowPanel(((Component)this).gameObject, "Oferta", Background.LargeMovedToLeft, Panel.Merchant, animation: true, Direction.Left, InitPanel, null, null, null, OnClosePanel, makePanelSemiInvisible: false, hideCloseButton: false, runIfNoOtherPanelIsVisible: false, logPanelAsShown: true);
		isVisible = true;
	}

	private void OnClosePanel()
	{
		Singleton<Merchant>.Instance.Hide();
		isVisible = false;
	}

	private void AcceptOffer()
	{
		// Pays the price stored by ShowPanel, not a recomputed one.
		Player.AddMoney(offerPrice, 0f);
		Singleton<EarningsAnimatorManager>.Instance.PlayCurrencyEarnAnimation(offerPrice, PositionsConverter.GetMousePosition(), CurrencyAnimType.Money, CanvasType.AboveUI);
		foreach (ParkingCar item in offeredCars)
		{
			// The flag is set before SellCar, so the car already carries it when sold.
			item.soldToMerchant = true;
			Singleton<CarSeller>.Instance.SellCar(item);
		}
	}

	private string GetOfferText()
	{
		string result = I2.Loc.LocalizationManager.GetTextTranslation("Widzę, że na twoim parkingu zalega trochę samochodów. Jeśli potrzebujesz łatwej gotówki, to mogę kupić od ciebie /1/ ");
		// The translated text is looked up first; placeholders are then filled, with the car count
		// going into /1/.
		result = result.Replace("/1/", offeredCars.Count.ToString());
		result = result.Replace("/2/", DisplayedAmount.GetDisplayedAmount(offerPrice));
		return result;
	}
}
