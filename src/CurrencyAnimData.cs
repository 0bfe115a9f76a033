using System;
using UnityEngine;

[Serializable]
public class CurrencyAnimData
{
	public CurrencyAnimType typeOfAnimation;
	public Sprite sprite;
	public Transform animationDestination;

	private const int maxAnimationImagesCount = 10;

	/// <summary>
	/// One flying icon for each digit of the amount.
	/// </summary>
	public int GetAnimationImagesCount(long value)
	{
		return Mathf.Clamp(Math.Abs(value).ToString().Length, 1, maxAnimationImagesCount);
	}
}
