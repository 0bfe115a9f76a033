/*
 * Computes building upgrade prices, upgrade durations and crystal costs for skipping, for stands
 * and for parking and storehouse. Prices and times are recursive: level 1 has a fixed base, and
 * each higher level multiplies the previous level's value by a factor that gets smaller in higher
 * level bands. Crystal costs are flat per level band.
 */
using System;
using UnityEngine;

public class UpgradeTimeAndPrice : Singleton<UpgradeTimeAndPrice>
{
	public long GetParkingAndStorehouseUpgradePrice(int level)
	{
		// The double price is truncated to a whole number before the discount factor is applied.
		// Convert.ToInt64 then rounds the scaled result to the nearest integer, with ties going to
		// even.
		return Convert.ToInt64((double)(long)ParkingAndStorehouseUpgradePrice(level) * Singleton<PowerupsController>.Instance.GetCheaperBuildingsUpgradeFactor());
	}

	public double ParkingAndStorehouseUpgradePrice(int level)
	{
		// Level must be at least 1, because each call steps down one level until it reaches the
		// 1000 base. For example, level 3 costs 1000 × 1.8 × 1.8 = 3240.
		if (level != 1)
		{
			if (level >= 2 && level <= 9)
			{
				return ParkingAndStorehouseUpgradePrice(level - 1) * 1.8;
			}
			if (level >= 10 && level <= 19)
			{
				return ParkingAndStorehouseUpgradePrice(level - 1) * 1.5;
			}
			if (level >= 20 && level <= 29)
			{
				return ParkingAndStorehouseUpgradePrice(level - 1) * 1.3;
			}
			// Levels 20 to 29 already return above, so this factor applies only to levels 30 to
			// 39. From level 40 the factor is 1.15.
			if (level >= 20 && level <= 39)
			{
				return ParkingAndStorehouseUpgradePrice(level - 1) * 1.2;
			}
			return ParkingAndStorehouseUpgradePrice(level - 1) * 1.15;
		}
		return 1000.0;
	}

	public float GetStandUpgradeTime(int level)
	{
		if (level != 1)
		{
			if (level >= 2 && level <= 4)
			{
				return GetStandUpgradeTime(level - 1) * 2.8f;
			}
			if (level >= 5 && level <= 9)
			{
				return GetStandUpgradeTime(level - 1) * 1.4f;
			}
			if (level >= 10 && level <= 14)
			{
				return GetStandUpgradeTime(level - 1) * 1.2f;
			}
			return GetStandUpgradeTime(level - 1) * 1.1f;
		}
		// The bonus and quick-upgrade factors are applied only at level 1, but they carry into
		// every higher level. For example, level 2 takes 180 × 2.8 = 504 before those factors.
		return 180f * Singleton<Bonuses>.Instance.GetReduceConstrucionTime() * Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.StandUpgradeTime);
	}

	public int AmountOfCrystalsToSkipUpgradeOfStand(int level)
	{
		if (level <= 14)
		{
			return 10;
		}
		if (level <= 19)
		{
			return 15;
		}
		return 20;
	}

	public int AmountOfCrystalsToSkipBuildOfStand(int standNumber)
	{
		return (standNumber == 1) ? 3 : 10;
	}

	public float GetParkingAndStorehouseUpgradeTime(int level, UpgradeBuildingType buildingType)
	{
		if (level != 1)
		{
			if (level >= 2 && level <= 9)
			{
				return GetParkingAndStorehouseUpgradeTime(level - 1, buildingType) * 1.7f;
			}
			if (level >= 10 && level <= 19)
			{
				return GetParkingAndStorehouseUpgradeTime(level - 1, buildingType) * 1.2f;
			}
			return GetParkingAndStorehouseUpgradeTime(level - 1, buildingType) * 1.05f;
		}
		// Every building type except Parking uses the storehouse quick-upgrade.
		return 120f * Singleton<Bonuses>.Instance.GetReduceConstrucionTime() * Singleton<QuickUpgrades>.Instance.GetUpgrade(((buildingType != UpgradeBuildingType.Parking) ? QuickUpgradeType.StorehouseUpgradeTime : QuickUpgradeType.ParkingUpgradeTime));
	}

	public int AmountOfCrystalsToSkipUpgradeOfParkingOrStorehouse(int level)
	{
		if (level <= 30)
		{
			return 10;
		}
		if (level <= 40)
		{
			return 15;
		}
		return 20;
	}

	public long GetStandUpgradePrice(int level)
	{
		// Uses the same truncate, discount and round steps as the parking and storehouse price.
		return Convert.ToInt64((double)(long)StandUpgradePrice(level) * Singleton<PowerupsController>.Instance.GetCheaperBuildingsUpgradeFactor());
	}

	private double StandUpgradePrice(int level)
	{
		// For example, level 3 costs 1000 × 3 × 3 = 9000.
		if (level != 1)
		{
			if (level >= 2 && level <= 4)
			{
				return StandUpgradePrice(level - 1) * 3.0;
			}
			if (level >= 5 && level <= 9)
			{
				return StandUpgradePrice(level - 1) * 2.3;
			}
			if (level >= 10 && level <= 14)
			{
				return StandUpgradePrice(level - 1) * 2.0;
			}
			if (level >= 15 && level <= 19)
			{
				return StandUpgradePrice(level - 1) * 1.6;
			}
			return StandUpgradePrice(level - 1) * 1.3;
		}
		return 1000.0;
	}
}
