using System;
using System.Collections;
using UnityEngine;

public class GnomePowerup : DefaultPowerup
{
	protected override void OnActivateBonus()
	{
		// Runs the bonus as a coroutine so its timed waits can span several frames instead of
		// blocking the activation call.
		base.StartCoroutine(this.ActivateBonus());
	}

	private void Awake()
	{
		this.powerupName = "Gnome";
		this.positions = PowerupsController.gnomePositions;
	}

	private GameObject _currency
	{
		get
		{
			// Lazily caches the first child of the loaded animation as a template; it stays null
			// until an animation is loaded.
			if (this.currency == null && this.loadedAnimation != null)
			{
				this.currency = this.loadedAnimation.transform.GetChild(0).gameObject;
			}
			return this.currency;
		}
	}

	private void CurrencyAnimation()
	{
		// Clones the template under the same parent at the same position, then enables the clone.
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this._currency);
		Transform transform = this._currency.transform;
		gameObject.transform.SetParent(transform.parent);
		gameObject.transform.position = transform.position;
		gameObject.SetActive(true);
	}

	private IEnumerator ActivateBonus()
	{
		Animator partSys = this.loadedAnimation.GetComponent<Animator>();
		Singleton<EarningsAnimatorManager>.Instance.PlayCurrencyEarnAnimation(this._bonusCrystals, PositionsConverter.GetMousePosition(), CurrencyAnimType.Crystals, CanvasType.BelowUI);
		partSys.SetBool("showCrystal", true);
		// Runs one fewer time than the bonus count: 5 crystals give 4 clones, and 0 or 1 give
		// none.
		for (int i = 0; i < this._bonusCrystals - 1; i++)
		{
			// Mathf.Min gives 1 whenever the loop runs, so each clone waits 0.025s; 4 clones take
			// 0.1s.
			yield return new WaitForSeconds(Mathf.Min(1, this._bonusCrystals) * 0.025f);
			this.CurrencyAnimation();
		}
		yield return new WaitForSeconds(1.1f);
		// Crystals are credited only after the animations finish.
		Player.AddCrystals(this._bonusCrystals, AnalyticsEvents.SourceOfCrystalEarnings.PowerUp);
		yield return new WaitForSeconds(0.3f);
		this.Hide();
		this.PrepareNext();
		Singleton<Sounds>.Instance.PlaySound(SoundName.PowerUp);
		yield break;
	}

	protected override void OnAboutToHide()
	{
	}

	[SerializeField]
	private int _bonusCrystals;

	private GameObject currency;
}
