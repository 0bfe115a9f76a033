using TMPro;
using UnityEngine;

public class BuyingCrystalsPanelUI : MonoBehaviour
{
	public GameObject freeTextContainer;
	public CrystalsOfferUI adOffer;            //Reference the to Ad offer UI script
	public TextMeshProUGUI adOfferWaitTime;    //Wait time for adOffer
}
