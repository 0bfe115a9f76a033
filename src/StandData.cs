/*
 * The saved state of one stand, which Stand reads through data and saves via Player.SaveStand;
 * durablityMin starts at Stand.startDurabilityMin.
 */
using System;

[Serializable]
public class StandData
{
	public StandState state;
	public int level;
	public int accuracy;
	public int durablityMin = Stand.startDurabilityMin;
	public int unitsProduced;
	public float productionTaps;
	public int productionTapsNeeded;
	public bool buildingInProgress;
	public float buildingTimePassed;
	public float finalBuildingTimeInSeconds;
	public bool upgradingInProgress;
	public float upgradingTimeInSeconds;
	public float upgradingTimePassed;
}
