/*
 * Unity component that only holds two public TextMeshPro text references.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;

public class LockedCityUI : MonoBehaviour
{
    public TextMeshProUGUI cityName;
    public TextMeshProUGUI moneyRequired;
}
