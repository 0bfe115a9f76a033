/*
 * Runs a timed speed-up offer. A pulsing button appears once two minutes of play time have passed,
 * and pressing it sets OfflineIncomeManager.timeScale to 2 for 300 seconds while a counter shows
 * the time left. Afterwards the scale returns to 1 and the button pulses again. The boxAnimating
 * flag connects the start and stop calls to the self-repeating tween.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ExpressLine : Singleton<ExpressLine>
{
	private int timeScaleFactor = 2;
	
	[SerializeField] private GameObject button;
	[SerializeField] private GameObject counter;
	[SerializeField] private TextMeshProUGUI timeLeftText;

	private float testTime = 300f;

	private WaitForSeconds updateTime = new WaitForSeconds(1f);

	private readonly Vector3 offsetPosition = new(0, 150, 0);

	private bool boxAnimating = false;
	private const float scaleDurationLarge = 1.0f;
	private const float initialScale = 0.625f;
	private const float scaleDurationSmall = 0.75f;
	private const float start = 2f;

	private void Start()
	{
		if (CameraSettings.Instance.IsScreenAspectLow())
		{
			var rectTransform = button.GetComponent<RectTransform>();
			rectTransform.position += offsetPosition;
			
			var counterRectTransform = counter.GetComponent<RectTransform>();
			counterRectTransform.position += offsetPosition;
		}

		if (CanShowButton())
		{
			StartBoxAnimation();
		}
		else
		{
			button.gameObject.SetActive(false);
			StartCoroutine(ShowButtonWithDelay());
		}
	}

	public void Accelerate()
	{
		OfflineIncomeManager.timeScale = timeScaleFactor;
		
		button.gameObject.SetActive(false);
		counter.gameObject.SetActive(true);
			
		StartCoroutine(UpdateCoroutine());
			
		StopBoxAnimation();
	}

	IEnumerator UpdateCoroutine()
	{
		var timeLeft = testTime;
		
		while (timeLeft > 0f)
		{
			// The decrement comes before the display, so the first text shows 299 seconds and the
			// last shows 0.
			timeLeft -= 1f;

			timeLeftText.text = DisplayedLeftTime.WithoutSquareBracketsOnlyMinutesAndSeconds(timeLeft);

			yield return updateTime;
		}

		button.gameObject.SetActive(true);
		counter.gameObject.SetActive(false);
		
		OfflineIncomeManager.timeScale = 1;

		StartBoxAnimation();
	}

	void StartBoxAnimation()
	{
		boxAnimating = true;

		BoxAnimation();
	}

	void StopBoxAnimation()
	{
		boxAnimating = false;
	}

	void BoxAnimation()
	{
		// Clearing the flag does not kill a running tween, so the pulse ends only after its
		// current cycle.
		if (!boxAnimating) return;

		// Each cycle shrinks to 0.625 over 0.75 s and yoyos back, taking 1.5 s, then restarts
		// through OnComplete.
		button.transform.DOScale(new Vector3(initialScale, initialScale), scaleDurationSmall)
			.SetLoops(2, LoopType.Yoyo)
			.SetEase(Ease.Linear)
			.OnComplete(BoxAnimation);
	}

	#region Button Appearance Conditions
	private bool CanShowButton()
	{
		return SaveGame.GetTimePlayed(new DateTime()).TotalMinutes >= 2;
	}

	IEnumerator ShowButtonWithDelay()
	{
		// Waits only the remainder of two minutes. For example, 90 seconds played gives a
		// 30-second delay.
		var delay = new TimeSpan(0,2,0) - SaveGame.GetTimePlayed(new DateTime());

		yield return new WaitForSeconds((float)delay.TotalSeconds);
		
		button.gameObject.SetActive(true);
		StartBoxAnimation();
	}
	#endregion
}
