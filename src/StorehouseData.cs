using System;
using System.Collections.Generic;

/// <summary>
/// A new storehouse holds 50 units; with the capacity added by each upgrade this gives the era limits in Storehouse.maxCapacitiesOnEraChange (190 at level 9, 940 at 19 ...).
/// </summary>
[Serializable]
public class StorehouseData
{
	public int level;
	public int capacity = 50;
	public Dictionary<int, int> rawMaterials = new Dictionary<int, int>();
	public bool upgradingInProgress;
	public float upgradingTimeInSeconds;
	public float upgradingTimePassed;
}
