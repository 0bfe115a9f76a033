using System;
using UnityEngine;

public class UpgradeTimeAndPrice : Singleton<UpgradeTimeAndPrice>
{
	public long GetParkingAndStorehouseUpgradePrice(int A)
	{
		return Convert.ToInt64((double)(long)ParkingAndStorehouseUpgradePrice(A) * Singleton<PowerupsController>.Instance.GetCheaperBuildingsUpgradeFactor());
	}

	public double ParkingAndStorehouseUpgradePrice(int A)
	{
		if (A != 1)
		{
			if (A >= 2 && A <= 9)
			{
				return ParkingAndStorehouseUpgradePrice(A - 1) * 1.8;
			}
			if (A >= 10 && A <= 19)
			{
				return ParkingAndStorehouseUpgradePrice(A - 1) * 1.5;
			}
			if (A >= 20 && A <= 29)
			{
				return ParkingAndStorehouseUpgradePrice(A - 1) * 1.3;
			}
			if (A >= 20 && A <= 39)
			{
				return ParkingAndStorehouseUpgradePrice(A - 1) * 1.2;
			}
			return ParkingAndStorehouseUpgradePrice(A - 1) * 1.15;
		}
		return 1000.0;
	}

	public float GetStandUpgradeTime(int A)
	{
		if (A != 1)
		{
			if (A >= 2 && A <= 4)
			{
				return GetStandUpgradeTime(A - 1) * 2.8f;
			}
			if (A >= 5 && A <= 9)
			{
				return GetStandUpgradeTime(A - 1) * 1.4f;
			}
			if (A >= 10 && A <= 14)
			{
				return GetStandUpgradeTime(A - 1) * 1.2f;
			}
			return GetStandUpgradeTime(A - 1) * 1.1f;
		}
		return 180f * Singleton<Bonuses>.Instance.GetReduceConstrucionTime() * Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.StandUpgradeTime);
	}

	public int AmountOfCrystalsToSkipUpgradeOfStand(int A)
	{
		if (A <= 14)
		{
			return 10;
		}
		if (A <= 19)
		{
			return 15;
		}
		return 20;
	}

	public int AmountOfCrystalsToSkipBuildOfStand(int A)
	{
		return (A == 1) ? 3 : 10;
	}

	public float GetParkingAndStorehouseUpgradeTime(int A, UpgradeBuildingType B)
	{
		if (A != 1)
		{
			if (A >= 2 && A <= 9)
			{
				return GetParkingAndStorehouseUpgradeTime(A - 1, B) * 1.7f;
			}
			if (A >= 10 && A <= 19)
			{
				return GetParkingAndStorehouseUpgradeTime(A - 1, B) * 1.2f;
			}
			return GetParkingAndStorehouseUpgradeTime(A - 1, B) * 1.05f;
		}
		return 120f * Singleton<Bonuses>.Instance.GetReduceConstrucionTime() * Singleton<QuickUpgrades>.Instance.GetUpgrade(((B != UpgradeBuildingType.Parking) ? QuickUpgradeType.StorehouseUpgradeTime : QuickUpgradeType.ParkingUpgradeTime));
	}

	public int AmountOfCrystalsToSkipUpgradeOfParkingOrStorehouse(int A)
	{
		if (A <= 30)
		{
			return 10;
		}
		if (A <= 40)
		{
			return 15;
		}
		return 20;
	}

	public long GetStandUpgradePrice(int A)
	{
		return Convert.ToInt64((double)(long)StandUpgradePrice(A) * Singleton<PowerupsController>.Instance.GetCheaperBuildingsUpgradeFactor());
	}

	private double StandUpgradePrice(int A)
	{
		if (A != 1)
		{
			if (A >= 2 && A <= 4)
			{
				return StandUpgradePrice(A - 1) * 3.0;
			}
			if (A >= 5 && A <= 9)
			{
				return StandUpgradePrice(A - 1) * 2.3;
			}
			if (A >= 10 && A <= 14)
			{
				return StandUpgradePrice(A - 1) * 2.0;
			}
			if (A >= 15 && A <= 19)
			{
				return StandUpgradePrice(A - 1) * 1.6;
			}
			return StandUpgradePrice(A - 1) * 1.3;
		}
		return 1000.0;
	}
}
