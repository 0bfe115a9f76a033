/*
 * Serializable save record of whether the redeem-code reward was collected.
 */
using System;

[Serializable]
public class RedeemCodeData
{
	public bool rewardWasCollected;
}
