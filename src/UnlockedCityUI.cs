/*
 * Unity component holding a single public TextMeshPro label for a city name.
 */
using TMPro;
using UnityEngine;

public class UnlockedCityUI : MonoBehaviour
{
	public TextMeshProUGUI cityName;
}
