/*
 * Serializable pair of a TextMeshPro label and a Button, which Unity can serialize as a field.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public struct CrystalsOfferUI
{
    public TextMeshProUGUI amountOfCrystals;
    public Button buy;
}
