/*
 * Credits earnings to the player and plays a burst of pooled currency icons that fly from a screen
 * point to a destination set per currency type. Tap income is a scaled price, added to the player,
 * then passed to the animation entry, which runs a coroutine spawning one icon every 0.1 seconds.
 * Each icon is taken from the pool, moved and given its sprite, has old tweens killed, then
 * follows a curved path and returns itself to the pool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;


public class EarningsAnimatorManager : Singleton<EarningsAnimatorManager>
{
	[SerializeField] private CurrencyAnimationImage _currencyAnimationImagePrefab;
	[SerializeField] private List<CurrencyAnimData> _currencyAnimDataList;
	/// <summary>
	/// Income is one percent of a price, rounded to a whole amount by Convert.ToInt64: a price of
	/// 25,000 yields 250.
	/// </summary>
	private float coinsCoefficient = 0.01f;
	private float iconFlightDuration = 1.5f;
	private WaitForSeconds delayBetweenSpawnedCurrencyIcons = new WaitForSeconds(0.1f);
	private float moneyUpdateValue = 75f;

	public void AddTapBonusIncome(long taps)
	{
		long income = Convert.ToInt64(CarSeller.Instance.GetCarOrSubassemblyPrice(taps) * coinsCoefficient);
		Player.AddMoney(income, moneyUpdateValue);
		PlayCurrencyEarnAnimation(
			income,
			PositionsConverter.GetMousePosition(),
			CurrencyAnimType.Money,
			CanvasType.BelowUI);
	}

	public long GetDefaultIncome()
	{
		return Convert.ToInt64(Production.Instance.currentlyManufacturedCar.MinPrice() * coinsCoefficient);
	}

	public void PlayCurrencyEarnAnimation(long value, Vector2 mousePosition, CurrencyAnimType currencyAnimType,
		CanvasType canvasType)
	{
		StartCoroutine(AnimateCurrency(value, mousePosition, currencyAnimType, canvasType));
	}

	private IEnumerator AnimateCurrency(long value, Vector2 mousePosition, CurrencyAnimType currencyAnimType,
		CanvasType canvasType)
	{
		CurrencyAnimData currencyAnimData = GetCurrencyData(currencyAnimType);
		// The icon count comes from the data entry for this value; yielding the wait inside the
		// loop staggers the icons instead of spawning them all at once.
		var animationImagesCount = currencyAnimData.GetAnimationImagesCount(value);

		for (var i = 0; i < animationImagesCount; i++)
		{
			SpawnCurrencyIcon(mousePosition, currencyAnimData, canvasType);
			yield return delayBetweenSpawnedCurrencyIcons;
		}
	}

	private CurrencyAnimData GetCurrencyData(CurrencyAnimType currencyAnimType)
	{
		// Gives the first entry of the type when several share it, or null when none matches.
		return _currencyAnimDataList.Where(a => a.typeOfAnimation == currencyAnimType).FirstOrDefault();
	}

	private void SpawnCurrencyIcon(Vector2 position, CurrencyAnimData currencyAnimData, CanvasType canvasType)
	{
		var currencyAnimationImage = GetCurrencyAnimationImageFromPool(position, currencyAnimData.sprite, canvasType);
		CurvedPathAnimation.Animate(
			currencyAnimationImage.transform,
			currencyAnimData.animationDestination,
			iconFlightDuration,
			currencyAnimationImage.ReturnToPool,
			0.2f,
			Ease.InOutCubic);
	}

	private CurrencyAnimationImage GetCurrencyAnimationImageFromPool(Vector2 position, Sprite sprite,
		CanvasType canvasType)
	{
		var currencyAnimationImage =
			_currencyAnimationImagePrefab.GetPooledInstance<CurrencyAnimationImage>(canvasType);
		currencyAnimationImage.transform.position = position;
		currencyAnimationImage.SetSprite(sprite);
		// A pooled icon may still carry tweens from an earlier flight, so they are killed before
		// the new path starts.
		currencyAnimationImage.transform.DOKill();
		return currencyAnimationImage;
	}
}
