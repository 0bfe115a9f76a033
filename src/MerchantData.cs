/*
 * Holds a next-appearance DateTime and a flag marking whether it was selected.
 */
using UnityEngine;
using System;

public class MerchantData
{
    public DateTime nextDateTimeOfAppearance;
    public bool dateWasSelected;
}
