using System;
using UnityEngine;

public class RoePowerup : DefaultPowerup
{
	public Sprite icon;

	public int duration;

	public string bonusDescription;
	public RoePowerupType roePowerupType;
	public float bonusFactor;

	/// <summary>
	/// Bounds of the fraction handed to SellCars; Random.Range with floats picks a value between
	/// 0.1 and 0.3 inclusive.
	/// </summary>
	const float minSoldPercent = 0.1f;
	const float maxSoldPercent = 0.3f;

	public static bool fasterCarsSellingPowerupIsOn = false;
	public static bool moreExpensiveCarsPowerupIsOn = false;
	public static bool fasterCarsProductionPowerupIsOn = false;

	protected override void OnActivateBonus()
	{
		// Instant selling acts right away and calls PrepareNext here, while every other type hands
		// this powerup to PowerupBonuses.
		if (roePowerupType == RoePowerupType.InstantSellCars)
		{
			Singleton<CarSeller>.Instance.SellCars(UnityEngine.Random.Range(minSoldPercent, maxSoldPercent));
			PrepareNext();
		}
		else
		{
			Singleton<PowerupBonuses>.Instance.ActivateRoeBonus(this);
		}
		// Plays on both branches.
		Singleton<Sounds>.Instance.PlaySound(SoundName.PowerUp);
	}

	void Awake()
	{
		powerupName = "Roe";
		// Positions come from a static list shared through PowerupsController.
		positions = PowerupsController.roePositions;
	}
}
