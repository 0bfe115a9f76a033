using System;
using System.Collections.Generic;

/// <summary>
/// A new parking has 10 spots; with 8 added by each upgrade it fills the 34 outdoor spots at level 3, and the underground opens at level 4.
/// </summary>
[Serializable]
public class ParkingData
{
	public int level;
	public int parkingSpotsNumber = 10;
	public int numberOfCreatedCars;
	public List<ParkingCarData> parkingCars = new List<ParkingCarData>();
	public bool upgradingInProgress;
	public float upgradingTimeInSeconds;
	public float upgradingTimePassed;
}
