/*
 * Unity component holding one button reference, assigned in the Inspector.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ExpressLinePanelUI : MonoBehaviour
{
    public Button watchAd;
}
