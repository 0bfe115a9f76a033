/*
 * Serializable save record of stands keyed by int, plus an all-built flag.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ProductionControllerData
{
	public Dictionary<int, StandData> stands = new Dictionary<int, StandData>();
	public bool allStandsWereBuilt;
}
