/*
 * Serializable record of when free crystals become receivable and an int adWasWatched.
 */
using System;

[Serializable]
public class BuyingCrystalsData
{
	public DateTime canReceiveFreeCrystals;
	public int adWasWatched;
}
