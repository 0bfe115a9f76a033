/*
 * References for the raw materials panel: box views, arrows, a max away time label, and buttons to
 * buy boxes, the all-boxes one an IAPButton.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class RawMaterialsPanelUI : MonoBehaviour
{
	public List<BoxUI> boxes;
	public GameObject arrows;
	public TextMeshProUGUI maxAwayTime;
	public Button buySecondBoxButton;
	public IAPButton buyAllBoxesButton;
}
