/*
 * Holds references to a crystal amount label and a purchase button, with no logic.
 */
using TMPro;
using UnityEngine;

public class PiggyBankPanelUI : MonoBehaviour
{
    public TextMeshProUGUI           amountOfCrystals;
    public UnityEngine.Purchasing.IAPButton buy;
}
