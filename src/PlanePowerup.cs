/*
 * A clickable bonus plane that enters at one edge of a fixed rectangle (x −11 to 11, y −8 to 7)
 * and flies in a straight line toward a random point on the opposite edge. SetRandomPosition picks
 * the entry edge, sprite flip and tilt and stores the target. WaitToHide then moves the plane
 * there each frame at the speed set in Awake and hides it on arrival. A click pays money from the
 * current car's max price, and only a lone plane calls PrepareNext afterwards.
 */
using System;
using System.Collections;
using UnityEngine;

public class PlanePowerup : DefaultPowerup
{
	public bool isOneOfManyPlanes;
	public const int minBonusMultiplier = 2;
	public const int maxBonusMultiplier = 15;
	public const float chancesForNotSuperPlaneInManyPlanes = 0.75f;
	[SerializeField]
	private int _bonusMultiplier;
	[SerializeField]
	private bool _isFastPlane;
	private const float normalSpeed = 5f;
	private const float fastSpeed = 10f;
	private Vector3 _targetPosition;
	private float _speed;
	public void OnClick()
	{
		OnActivateBonus();
	}
	private void ResetFlip()
	{
		SpriteRenderer component = this.loadedAnimation.GetComponent<SpriteRenderer>();
		component.flipX = false;
		component.flipY = false;
	}
	private void FlipHorizontally()
	{
		SpriteRenderer component = this.loadedAnimation.GetComponent<SpriteRenderer>();
		component.flipX = true;
		component.flipY = false;
	}
	/// <summary>
	/// The tilt is a ±40° base plus or minus the path's slope angle over the full 22-unit width;
	/// e.g. startY −2, endY 4, unflipped: sign +1, atan2(6,22)≈15.3°, so z≈−24.7°.
	/// </summary>
	private void RotateHorizontally(float startY, float endY, bool isFlipped = false)
	{
		bool goesUp = endY >= startY;
		float minX = -11f;
		float maxX = 11f;
		float baseAngle = (!isFlipped) ? -40f : 40f;
		int sign;
		if (isFlipped)
		{
			sign = ((!goesUp) ? 1 : -1);
		}
		else
		{
			sign = ((!goesUp) ? -1 : 1);
		}
		Vector3 vector = base.transform.eulerAngles;
		double angle = baseAngle + sign * Math.Atan2(Math.Abs(endY - startY), Math.Abs(maxX - minX)) * 180.0 / Math.PI;
		vector.z = (float)angle;
		base.transform.rotation = Quaternion.Euler(vector);
	}
	/// <summary>
	/// Uses the full 15-unit height over the horizontal travel; e.g. startX 0, endX 5, unflipped:
	/// base −46°, sign +1, atan2(15,5)≈71.6°, so z≈25.6°.
	/// </summary>
	private void RotateVertically(float startX, float endX, bool isFlipped = false)
	{
		bool goesRight = endX >= startX;
		float minY = -8f;
		float maxY = 7f;
		float baseAngle = (!goesRight) ? 46f : -46f;
		int sign;
		if (goesRight)
		{
			sign = ((!isFlipped) ? 1 : -1);
		}
		else
		{
			sign = ((!isFlipped) ? -1 : 1);
		}
		Vector3 vector = base.transform.eulerAngles;
		double angle = baseAngle + sign * Math.Atan2(Math.Abs(maxY - minY), Math.Abs(endX - startX)) * 180.0 / Math.PI;
		vector.z = (float)angle;
		base.transform.rotation = Quaternion.Euler(vector);
	}
	protected override void SetRandomPosition()
	{
		// Integer Range excludes its max, so this gives 1 to 3; 1 is then mapped to 0, leaving
		// sides 0, 2 and 3.
		int side = UnityEngine.Random.Range(1, 4);
		side = ((side != 1) ? side : 0);
		float minX = -11f;
		float maxX = 11f;
		float minY = -8f;
		float maxY = 7f;
		float startX;
		float startY;
		float endX;
		float endY;
		if (side == 0)
		{
			startX = minX;
			startY = UnityEngine.Random.Range(minY, maxY);
			endX = maxX;
			// The end point is placed in the half opposite the start, so the plane crosses the
			// middle; e.g. startY −5 gives 12/15=0.8, so endY is in 0..7.
			float fromTop = (maxY - startY) / (maxY - minY);
			if (fromTop >= 0.5f)
			{
				endY = UnityEngine.Random.Range(0f, maxY);
			}
			else
			{
				endY = UnityEngine.Random.Range(minY, 0f);
			}
			this.ResetFlip();
			this.RotateHorizontally(startY, endY, false);
		}
		else if (side == 1)
		{
			startX = UnityEngine.Random.Range(minX, maxX);
			startY = maxY;
			endY = minY;
			float fromRight = (maxX - startX) / (maxX - minX);
			if (fromRight >= 0.5f)
			{
				endX = UnityEngine.Random.Range(0f, maxX);
			}
			else
			{
				endX = UnityEngine.Random.Range(minX, 0f);
			}
		}
		else if (side == 2)
		{
			startX = maxX;
			startY = UnityEngine.Random.Range(minY, maxY);
			endX = minX;
			float fromTop = (maxY - startY) / (maxY - minY);
			if (fromTop >= 0.5f)
			{
				endY = UnityEngine.Random.Range(0f, maxY);
			}
			else
			{
				endY = UnityEngine.Random.Range(minY, 0f);
			}
			this.FlipHorizontally();
			this.RotateHorizontally(startY, endY, true);
		}
		else
		{
			startX = UnityEngine.Random.Range(minX, maxX);
			startY = minY;
			endY = maxY;
			// A start in the left half aims right with the sprite unflipped, and a start in the
			// right half aims left with the sprite mirrored.
			float fromRight = (maxX - startX) / (maxX - minX);
			if (fromRight >= 0.5f)
			{
				endX = UnityEngine.Random.Range(0f, maxX);
				this.ResetFlip();
			}
			else
			{
				endX = UnityEngine.Random.Range(minX, 0f);
				this.FlipHorizontally();
			}
			this.RotateVertically(startX, endX, false);
		}
		base.transform.position = new Vector3(startX, startY);
		this._targetPosition = new Vector3(endX, endY);
	}
	protected override IEnumerator WaitToHide()
	{
		// MoveTowards never overshoots the target, so the loop ends once the plane reaches it.
		while (base.transform.position != this._targetPosition)
		{
			base.transform.position = Vector3.MoveTowards(base.transform.position, this._targetPosition, this._speed * Time.deltaTime);
			yield return null;
		}
		this.Hide();
		if (!this.isOneOfManyPlanes)
		{
			this.PrepareNext();
		}
	}
	private void Awake()
	{
		// Awake fixes the name and speed once, from the serialized flag, before any flight starts.
		this.powerupName = ((!this._isFastPlane) ? "Plane" : "Fast plane");
		this._speed = ((!this._isFastPlane) ? normalSpeed : fastSpeed);
	}
	protected override void OnActivateBonus()
	{
		long maxPrice = Singleton<Production>.Instance.currentlyManufacturedCar.MaxPrice();
		// E.g. max price 1000, multiplier 3, combo 2 gives 6000.
		long money = Convert.ToInt64(maxPrice * this._bonusMultiplier * Singleton<Combo>.Instance.GetMultiplier());
		if (this._isFastPlane)
		{
			// Fast planes also scale the payout by the SuperPlaneMoney quick upgrade.
			money = Convert.ToInt64(money * Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.SuperPlaneMoney, false, false));
		}
		Player.AddMoney(money, default(float));
		Singleton<EarningsAnimatorManager>.Instance.PlayCurrencyEarnAnimation(money, PositionsConverter.GetMousePosition(), CurrencyAnimType.Money, CanvasType.BelowUI);
		// A plane in a group only hides; the next one is requested only when this plane flies
		// alone.
		if (!this.isOneOfManyPlanes)
		{
			this.PrepareNext();
		}
		else
		{
			this.Hide();
		}
		Singleton<Sounds>.Instance.PlaySound(SoundName.PowerUp);
	}
}
