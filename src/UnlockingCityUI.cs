/*
 * Holds public references to a city entry's UI: name, progress slider with its text, a button and
 * three labels.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UnlockingCityUI : MonoBehaviour
{
	public TextMeshProUGUI cityName;

	public Slider progress;

	public TextMeshProUGUI progressText;

	public Button sellFactory;

	public TextMeshProUGUI crystals;

	public TextMeshProUGUI bonusSellingCars;

	public TextMeshProUGUI bonusDevelopingCars;
}
