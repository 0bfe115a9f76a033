/*
 * Inspector-assigned texts and Unity IAP buy button of the great offer panel, with no logic of its
 * own.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;

public class GreatOfferPanelUI : MonoBehaviour
{
	public TextMeshProUGUI oldPrice;
	public TextMeshProUGUI priceCrystals;
	public TextMeshProUGUI priceBoxes;
	public TextMeshProUGUI amountOfBoxes;
	public IAPButton buy;
}
