/*
 * Serialized references for one quick upgrade's title, image, progress slider and description, and
 * its buy button with label.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class QuickUpgradeUI : MonoBehaviour
{
	public TextMeshProUGUI title;
	public Image image;
	public Slider progress;
	public GameObject progressRightEnd;
	public TextMeshProUGUI progressDescription;
	public Button buy;
	public TextMeshProUGUI buyText;
}
