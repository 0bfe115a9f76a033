/*
 * Runs a tap-driven parking progress bar. When the static canTap flag allows, a mouse press spawns
 * a smoke effect and briefly shows pressed sprites. It then notifies the car seller, tutorial,
 * achievements, combo and tap-income systems. SetValue takes a 0–100 percentage.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ParkingProgressbar : MonoBehaviour {
	public Image fillImage;
	public Image buttonImage;
	public TextMeshProUGUI percentText;

	public Sprite fillSpriteNormal;
	public Sprite fillSpritePressed;
	public Sprite buttonSpriteNormal;
	public Sprite buttonSpritePressed;

	public GameObject animationsContainer;
	
	/// <summary>
	/// Because this flag is static, one value gates taps on every progress bar at once.
	/// </summary>
	public static bool canTap = true;

	private void OnMouseDown() {
		if (canTap) {
			SmokeAnimation();
			UpdateButtonSprites();
			Singleton<CarSeller>.Instance.SpeedUp();
			Singleton<Tutorial>.Instance.TryToHide(TutorialStep.CarParked);
			Singleton<Achievements>.Instance.AddAmountToAchievement(1L, AchievementType.Tap);
			Singleton<Combo>.Instance.AddPercent();
			Singleton<EarningsAnimatorManager>.Instance.AddTapBonusIncome(Singleton<CarSeller>.Instance.CarToSell.price);
		}
	}

	public void SetValue(float value) {
		fillImage.fillAmount = value / 100f;
		// The label is rounded and capped at 100, so 99.6 shows "100%" and 130 also shows "100%".
		percentText.text = Mathf.Min(100, Mathf.RoundToInt(value)) + "%";
	}

	private void SmokeAnimation() {
		GameObject animation = (GameObject)Instantiate(Resources.Load("Animations/Smoke"), this.animationsContainer.transform);
		
		Destroy(animation, 2f);
	}

	private void UpdateButtonSprites() {
		fillImage.sprite = fillSpritePressed;
		buttonImage.sprite = buttonSpritePressed;
		// Each tap starts its own coroutine, so rapid taps each revert the sprites after their own
		// 0.125 s delay.
		StartCoroutine(ChangeSprites(0.125f));
	}

	private IEnumerator ChangeSprites(float delay) {
		yield return new WaitForSeconds(delay);
		fillImage.sprite = fillSpriteNormal;
		buttonImage.sprite = buttonSpriteNormal;
	}

}
