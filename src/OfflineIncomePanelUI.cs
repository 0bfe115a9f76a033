/*
 * Holds references to the offline-income panel's parts: time display, money and points texts, box
 * views and the two take buttons.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class OfflineIncomePanelUI : MonoBehaviour
{
	public GameObject time;
	public TextMeshProUGUI money;
	public TextMeshProUGUI points;
	public List<BoxUI> boxes;
	public Button take;
	public Button takeX2;
}
