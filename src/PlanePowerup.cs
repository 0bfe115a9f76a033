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
		SpriteRenderer component = this.bgl.GetComponent<SpriteRenderer>();
		component.flipX = false;
		component.flipY = false;
	}
	private void FlipHorizontally()
	{
		SpriteRenderer component = this.bgl.GetComponent<SpriteRenderer>();
		component.flipX = true;
		component.flipY = false;
	}
	private void RotateHorizontally(float startY, float endY, bool isFlipped = false)
	{
		bool flag = endY >= startY;
		float b = -11f;
		float d = 11f;
		float e = (!isFlipped) ? -40f : 40f;
		int num;
		if (isFlipped)
		{
			num = ((!flag) ? 1 : -1);
		}
		else
		{
			num = ((!flag) ? -1 : 1);
		}
		Vector3 vector = base.transform.eulerAngles;
		double num2 = (double)e + (double)num * Math.Atan2((double)Math.Abs(endY - startY), (double)Math.Abs(d - b)) * 180.0 / Math.PI;
		vector.z = (float)num2;
		base.transform.rotation = Quaternion.Euler(vector);
	}
	private void RotateVertically(float startX, float endX, bool isFlipped = false)
	{
		bool flag = endX >= startX;
		float b = -8f;
		float d = 7f;
		float e = (!flag) ? 46f : -46f;
		int num;
		if (flag)
		{
			num = ((!isFlipped) ? 1 : -1);
		}
		else
		{
			num = ((!isFlipped) ? -1 : 1);
		}
		Vector3 vector = base.transform.eulerAngles;
		double num2 = (double)e + (double)num * Math.Atan2((double)Math.Abs(d - b), (double)Math.Abs(endX - startX)) * 180.0 / Math.PI;
		vector.z = (float)num2;
		base.transform.rotation = Quaternion.Euler(vector);
	}
	protected override void SetRandomPosition()
	{
		int a = UnityEngine.Random.Range(1, 4);
		a = ((a != 1) ? a : 0);
		float b = -11f;
		float d = 11f;
		float e = -8f;
		float g = 7f;
		float l;
		float q;
		float r;
		float u;
		if (a == 0)
		{
			l = b;
			q = UnityEngine.Random.Range(e, g);
			r = d;
			float v = (g - q) / (g - e);
			if (v >= 0.5f)
			{
				u = UnityEngine.Random.Range(0f, g);
			}
			else
			{
				u = UnityEngine.Random.Range(e, 0f);
			}
			this.ResetFlip();
			this.RotateHorizontally(q, u, false);
		}
		else if (a == 1)
		{
			l = UnityEngine.Random.Range(b, d);
			q = g;
			u = e;
			float w = (d - l) / (d - b);
			if (w >= 0.5f)
			{
				r = UnityEngine.Random.Range(0f, d);
			}
			else
			{
				r = UnityEngine.Random.Range(b, 0f);
			}
		}
		else if (a == 2)
		{
			l = d;
			q = UnityEngine.Random.Range(e, g);
			r = b;
			float x = (g - q) / (g - e);
			if (x >= 0.5f)
			{
				u = UnityEngine.Random.Range(0f, g);
			}
			else
			{
				u = UnityEngine.Random.Range(e, 0f);
			}
			this.FlipHorizontally();
			this.RotateHorizontally(q, u, true);
		}
		else
		{
			l = UnityEngine.Random.Range(b, d);
			q = e;
			u = g;
			float y = (d - l) / (d - b);
			if (y >= 0.5f)
			{
				r = UnityEngine.Random.Range(0f, d);
				this.ResetFlip();
			}
			else
			{
				r = UnityEngine.Random.Range(b, 0f);
				this.FlipHorizontally();
			}
			this.RotateVertically(l, r, false);
		}
		base.transform.position = new Vector3(l, q);
		this._targetPosition = new Vector3(r, u);
	}
	protected override IEnumerator WaitToHide()
	{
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
		this.powerupName = ((!this._isFastPlane) ? "Plane" : "Fast plane");
		this._speed = ((!this._isFastPlane) ? 5f : 10f);
	}
	protected override void OnActivateBonus()
	{
		long maxPrice = Singleton<Production>.Instance.currentlyManufacturedCar.MaxPrice();
		long num = Convert.ToInt64(maxPrice * this._bonusMultiplier * Singleton<Combo>.Instance.GetMultiplier());
		if (this._isFastPlane)
		{
			num = Convert.ToInt64(num * Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.SuperPlaneMoney, false, false));
		}
		Player.AddMoney(num, default(float));
		Singleton<EarningsAnimatorManager>.Instance.PlayCurrencyEarnAnimation(num, PositionsConverter.GetMousePosition(), CurrencyAnimType.Money, CanvasType.BelowUI);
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
