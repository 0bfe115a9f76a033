/*
 * Moves one car subassembly along a fixed chain of waypoints on the production line and decides
 * what happens at each one. MoveToNextWaypoint advances the target index and starts the Move
 * coroutine. When Move arrives, it either hands the subassembly to a stand, to quality control or
 * to parking, or passes it straight on. UpgradeCompleted is called after work at a stand and
 * decides whether to move on normally, skip all remaining stands, or keep waiting. All state lives
 * in the shared SubassemblyData, which is saved after each step.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Production_line.OfflineIncome;
using TMPro;
using UnityEngine;

public class Subassembly : CarPartGraphics
{
	[HideInInspector]
	public SubassemblyData data = new SubassemblyData();

	public List<Transform> waypoints;

	public List<Sprite> spritesFullCarUpgrade;

	public List<bool> flipXFullCarUpgrade;

	public List<Sprite> spritesWhenStandWasSkipped;

	public float speed;

	public GameObject circleParticleSystem;

	/// <summary>
	/// Starting scale of the finished car sprite, which then shrinks to finalCarScale.
	/// </summary>
	private readonly Vector3 scaleVector = new Vector3(1.07f, 1.07f);

	/// <summary>
	/// Multiplier on movement speed, normally 1; AdditionalSpeed raises it to 2 at quality control.
	/// </summary>
	private float currentTimeSpeed = 1f;

	private const float finalCarScale = 0.9f;

	private const float timeToChangeSpeed = 2f;

	private const float timeUntilAdditionalSpeedGoesDown = 5.5f;

	private const float timeForAdditionalSpeed = 2f;

	private int targetWaypoint
	{
		get
		{
			return data.targetWaypoint;
		}
	}

	private long priceOfMaterials
	{
		get
		{
			return data.priceOfMaterials;
		}
	}

	private bool skipRestOfStands
	{
		get
		{
			return data.skipRestOfStands;
		}
	}

	public int idealPoints
	{
		get
		{
			return data.idealPoints;
		}
	}

	public SubassemblyState state
	{
		get
		{
			return data.state;
		}
	}

	/// <summary>
	/// Waypoint indices are 1 for the first stand, 2 for the first turn, 3 to 5 for stands, 6 for
	/// the second turn, 7 for the final stand, 8 for quality control and 9 for the end.
	/// </summary>
	private bool NoMoreWaypoints()
	{
		return targetWaypoint == 9;
	}

	public int GetTapsNeeded()
	{
		// Convert.ToInt32 rounds instead of truncating, so with 12 taps and a factor of 0.5 this
		// returns 6.
		return Convert.ToInt32(carInformation.features[CarParams.Taps] * carInformation.AccelerationOfConstructionTime());
	}

	private void AdditionalSpeed()
	{
		currentTimeSpeed = 2f;
		// Tweens currentTimeSpeed from 2 back to 1 over 5.5 seconds, so the car starts fast and
		// then eases down.
		DOTween.To(delegate
		{
			return currentTimeSpeed;
		}, delegate(float x)
		{
			currentTimeSpeed = x;
		}, 1f, timeUntilAdditionalSpeedGoesDown);
	}

	public int upgradeLevel
	{
		get
		{
			return data.upgradeLevel;
		}
	}

	private bool NextStandIsReady()
	{
		// upgradeLevel is used as the index of the next stand; past the last stand there is
		// nothing to be ready.
		if (upgradeLevel >= Singleton<ProductionController>.Instance.stands.Count)
		{
			return false;
		}
		StandState state = Singleton<ProductionController>.Instance.stands[upgradeLevel].state;
		return state == StandState.Ready;
	}

	public Stand GetStand()
	{
		// Maps waypoints to stands: waypoint 1 is stands[0], waypoints 3 to 5 are stands[1] to
		// stands[3], and any other waypoint falls back to stands[4].
		if (targetWaypoint == 1)
		{
			return Singleton<ProductionController>.Instance.stands[0];
		}
		if (targetWaypoint >= 3 && targetWaypoint <= 5)
		{
			return Singleton<ProductionController>.Instance.stands[targetWaypoint - 2];
		}
		return Singleton<ProductionController>.Instance.stands[4];
	}

	private bool NextStandIsFinal()
	{
		return targetWaypoint == 7;
	}

	private bool NextStandHasMaterials()
	{
		return !(Singleton<ProductionController>.Instance.stands[upgradeLevel].state == StandState.NoMaterials);
	}

	private bool CurrentWaypointIsQualityControl()
	{
		return targetWaypoint == 8;
	}

	public void MoveToNextWaypoint(bool instantly)
	{
		spriteRenderer.enabled = true;
		data.targetWaypoint++;
		// Effective speed is the base speed times the offline time scale, the quick-upgrade
		// multiplier and the bonus multiplier.
		StartCoroutine(Move(speed * OfflineIncomeManager.timeScale * Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.ProductionLine, true, false) * Singleton<Bonuses>.Instance.GetProductionLineSpeed(), instantly));
		Singleton<Player>.Instance.SaveSubassemblies(Singleton<Subassemblies>.Instance.data);
	}

	public UnityEngine.Sprite GetCarSprite()
	{
		Sprite[] array = Resources.LoadAll<Sprite>("Sprites/Cars");
		int id = carInformation.id;
		// Loads every car sprite and takes every second one, so car id 3 gives index 6.
		id *= 2;
		return array[id];
	}

	public bool UpgradeCompleted(bool isIdeal, long materialsPrice)
	{
		// Ideal points are capped at the number of stands.
		if (isIdeal && data.idealPoints < Singleton<ProductionController>.Instance.numberOfStands)
		{
			data.idealPoints++;
		}
		bool result = false;
		data.priceOfMaterials += materialsPrice;
		// At the final stand (waypoint 7), the car moves on only if quality control is empty;
		// elsewhere it needs the stand at index upgradeLevel to be Ready. A false result means the
		// car stays put.
		if ((NextStandIsFinal() && Singleton<QualityControlStand>.Instance.IsEmpty()) || NextStandIsReady())
		{
			if (NextStandIsFinal())
			{
				Singleton<Achievements>.Instance.AddAmountToAchievement(1L, AchievementType.BuildCar);
			}
			result = true;
			MoveToNextWaypoint(false);
		}
		else if (!NextStandIsFinal() && (!NextStandWasBuilt() || (!NextStandHasMaterials() && RestOfStandsIsEmpty())))
		{
			result = true;
			// Once set, the car passes every remaining waypoint without stopping and is sold at
			// the final stand instead of being parked.
			data.skipRestOfStands = true;
			MoveToNextWaypoint(false);
		}
		return result;
	}

	//The work at the stand the subassembly is at: finished once the stand's taps are done (ProductionWasCompleted set upgradeLevel to the stand's number); then it gets the worth of its materials and moves on as UpgradeCompleted does
	public bool FixFirstFixableSpotOfFailure(bool isIdeal, int materials)
	{
		Stand stand = GetStand();
		// Only completes when upgradeLevel has reached this stand's number; otherwise it returns
		// false without touching data.
		return upgradeLevel >= stand.number && UpgradeCompleted(isIdeal, Singleton<Storehouse>.Instance.GetPriceForBuyingMaterials(stand.number, materials));
	}

	private bool CurrentWaypointIsSecondTurn()
	{
		return targetWaypoint == 6;
	}

	private bool CurrentWaypointIsFirstTurn()
	{
		return targetWaypoint == 2;
	}

	private bool CurrentWaypointIsFirstStand()
	{
		return targetWaypoint == 1;
	}

	public CarInformation carInformation
	{
		get
		{
			return data.carInformation;
		}
	}

	private bool CurrentWaypointIsFourthStand()
	{
		return targetWaypoint == 5;
	}

	private bool WaypointIsNotStand()
	{
		return CurrentWaypointIsFirstTurn() || CurrentWaypointIsSecondTurn();
	}

	private bool CurrentWaypointIsFinalStand()
	{
		return targetWaypoint == 7;
	}

	private bool RestOfStandsIsEmpty()
	{
		// Looks for any stand from upgradeLevel onward that is still in Production.
		for (int i = data.upgradeLevel; i < Singleton<ProductionController>.Instance.numberOfStands; i++)
		{
			if (Singleton<ProductionController>.Instance.stands[i].state == StandState.Production)
			{
				return false;
			}
		}
		return true;
	}

	private bool NextStandWasBuilt()
	{
		if (upgradeLevel >= Singleton<ProductionController>.Instance.stands.Count)
		{
			return false;
		}
		StandState state = Singleton<ProductionController>.Instance.stands[upgradeLevel].state;
		return state != StandState.Available && state != StandState.Building;
	}

	public void UpdateSavedAppearanceFullUpgrade()
	{
		// Restores the sprite after loading saved data, with fixed sprite indices per upgrade
		// level.
		if (data.upgradeLevel == 1)
		{
			ChangeSprite(spritesFullCarUpgrade[0]);
			if (!CurrentWaypointIsFirstStand())
			{
				spriteRenderer.flipX = true;
			}
		}
		else if (data.upgradeLevel == 2)
		{
			ChangeSprite(spritesFullCarUpgrade[2]);
		}
		else if (data.upgradeLevel == 3)
		{
			ChangeSprite(spritesFullCarUpgrade[3]);
		}
		else if (data.upgradeLevel == 4)
		{
			ChangeSprite(spritesFullCarUpgrade[5]);
			if (CurrentWaypointIsFourthStand())
			{
				spriteRenderer.flipX = true;
			}
		}
	}

	private IEnumerator Move(float moveSpeed, bool instantly)
	{
		if (CurrentWaypointIsQualityControl())
		{
			// Raises the sorting order so the car draws above the line at quality control.
			int sortOrder = 103;
			spriteRenderer.sortingOrder = sortOrder;
			AdditionalSpeed();
		}
		Vector3 target = waypoints[targetWaypoint].position;
		if (instantly)
		{
			// An instant move leaves the state unchanged; only animated moves set Moving.
			transform.position = target;
		}
		else
		{
			data.state = SubassemblyState.Moving;
			while (transform.position != target)
			{
				transform.position = Vector3.MoveTowards(transform.position, target, moveSpeed * currentTimeSpeed * Time.deltaTime);
				yield return null;
			}
		}
		if (NoMoreWaypoints())
		{
			// Skipped cars were already paid at the final stand, so they get no parking car.
			if (!skipRestOfStands)
			{
				Singleton<Parking>.Instance.CreateParkingCar(this);
			}
			Singleton<Subassemblies>.Instance.data.subassemblies.Remove(data);
			Singleton<Player>.Instance.SaveSubassemblies(Singleton<Subassemblies>.Instance.data);
			UnityEngine.Object.Destroy(base.gameObject);
			Singleton<Bankruptcy>.Instance.OnMoneyAmountChanged();
		}
		else if (WaypointIsNotStand() || skipRestOfStands)
		{
			// Non-skipping cars here are at a turn and get the full-upgrade sprite. Skipping cars
			// get it only at the first turn and the skipped sprite at the second turn; at stand
			// waypoints their sprite stays as it is.
			if (!skipRestOfStands || CurrentWaypointIsFirstTurn())
			{
				UpdateAppearanceFullUpgrade();
			}
			else if (CurrentWaypointIsSecondTurn())
			{
				UpdateAppearanceWhenStandWasSkipped();
			}
			if (CurrentWaypointIsFinalStand() && skipRestOfStands)
			{
				// A skipped car is sold at ten times its price, adjusted by CarSeller, and the
				// amount is shown above it.
				long price = data.GetPrice() * 10;
				Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
				price = Singleton<CarSeller>.Instance.GetCarOrSubassemblyPrice(price);
				Player.AddMoney(price, 0f);
				data.wasPaid = true;
				ShowPrice(price);
				Singleton<EarningsAnimatorManager>.Instance.PlayCurrencyEarnAnimation(price, PositionsConverter.ConvertCurrentWorldPositionToScreenPosition(base.transform.position), CurrencyAnimType.Money, CanvasType.BelowUI);
			}
			MoveToNextWaypoint(false);
		}
		else if (CurrentWaypointIsQualityControl())
		{
			Singleton<QualityControlStand>.Instance.StartWork(this);
		}
		else
		{
			Stand stand = GetStand();
			// If the stand is occupied, the subassembly is sold at its current price and removed
			// instead of waiting.
			if (stand.subassembly == null)
			{
				GetStand().SubassemblyArrived(this, instantly);
				data.state = SubassemblyState.Upgrading;
				Singleton<Player>.Instance.SaveSubassemblies(Singleton<Subassemblies>.Instance.data);
			}
			else
			{
				Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
				Player.AddMoney(data.GetPrice(), 0f);
				Singleton<Subassemblies>.Instance.data.subassemblies.Remove(data);
				Singleton<Player>.Instance.SaveSubassemblies(Singleton<Subassemblies>.Instance.data);
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
	}

	private void UpdateAppearanceWhenStandWasSkipped()
	{
		try
		{
			// An upgradeLevel outside the list throws, and the exception is logged to Crashlytics
			// rather than stopping the move.
			ChangeSprite(spritesWhenStandWasSkipped[upgradeLevel - 1]);
			spriteRenderer.flipX = false;
		}
		catch (Exception ex)
		{
			Firebase.Crashlytics.Crashlytics.LogException(ex);
		}
	}

	private void ShowPrice(long amount)
	{
		transform.Find("Canvas/Text").GetComponent<TextMeshProUGUI>().text = DisplayedAmount.GetDisplayedAmount(amount);
	}

	public void UpdateAppearanceFullUpgrade()
	{
		// Sprite and flip come from the lists at targetWaypoint - 1, so waypoint 2 uses entry 1.
		if (targetWaypoint - 1 < spritesFullCarUpgrade.Count)
		{
			ChangeSprite(spritesFullCarUpgrade[targetWaypoint - 1]);
			spriteRenderer.flipX = flipXFullCarUpgrade[targetWaypoint - 1];
		}
		else if (targetWaypoint - 1 == spritesFullCarUpgrade.Count)
		{
			ChangeSprite(GetCarSprite());
			spriteRenderer.transform.localScale = scaleVector;
			spriteRenderer.transform.DOScale(finalCarScale, 2f / OfflineIncomeManager.timeScale).SetEase(Ease.Linear);
			spriteRenderer.flipX = true;
		}
	}
}
