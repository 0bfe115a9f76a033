/*
 * Serializable record of whether the great offer was shown and when it became available.
 */
using System;

[Serializable]
public class GreatOfferData
{
	public bool offerWasShownBefore;
	public DateTime offerWasAvailable;
}
