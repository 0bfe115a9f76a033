/*
 * Runs one powerup's show-and-hide cycle. Prepare enables the object and starts WaitToShow, which
 * waits a random timeout and then calls Show. Show loads the animation named by powerupName,
 * places it at a random spot and starts WaitToHide. Hide runs either after displayDuration or on
 * the player's click, and resets position, animation and flags.
 */
using System.Collections;
using UnityEngine;

public class DefaultPowerup : Powerup
{
	private bool isActive = false;

	private bool wasActivatedByPlayer = false;

	public override void Prepare()
	{
		_showRoutine = WaitToShow();
		base.gameObject.SetActive(true);
		StartCoroutine(_showRoutine);
	}

	protected override IEnumerator WaitToShow()
	{
		float timeout = RandomizeTimeout();
		if (this is GnomePowerup)
		{
			// Gnome timeouts are scaled by the Gnome quick-upgrade factor.
			timeout *= Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.Gnome, isDecrease: false, needToBeNegative: true);
		}
		yield return new WaitForSeconds(timeout);
		// A standalone plane may hand Show to the controller's many-planes routine instead of
		// appearing alone.
		if (this is PlanePowerup && !(this as PlanePowerup).isOneOfManyPlanes && Singleton<PowerupsController>.Instance.CanShowManyPlanesCoroutine())
		{
			StartCoroutine(Singleton<PowerupsController>.Instance.ShowManyPlanes(Show));
		}
		else
		{
			Show();
		}
	}

	protected override void PrepareNext()
	{
		EventManager.TriggerEvent("powerupHidden", powerupName);
	}

	protected override void OnHidden()
	{
	}

	protected override void LoadAnimation()
	{
		// Destroying any earlier instance first keeps at most one animation child.
		UnloadAnimation();
		loadedAnimation = Object.Instantiate(Resources.Load("Animations/" + powerupName), base.transform) as GameObject;
	}

	protected override void UnloadAnimation()
	{
		Object.Destroy(loadedAnimation);
	}

	protected override void OnAboutToHide()
	{
		Hide();
	}

	protected override void OnActivateBonus()
	{
	}

	protected override void Show()
	{
		LoadAnimation();
		SetRandomPosition();
		isActive = true;
		_moveRoutine = WaitToHide();
		StartCoroutine(_moveRoutine);
		if (this is PlanePowerup)
		{
			Singleton<Sounds>.Instance.PlaySound(SoundName.PlanePowerUp);
		}
		else if (this is GnomePowerup)
		{
			Singleton<Sounds>.Instance.PlaySound(SoundName.GnomePowerup);
		}
	}

	protected override void Hide()
	{
		isActive = false;
		StopCoroutine(_moveRoutine);
		UnloadAnimation();
		base.transform.position = PowerupsController.initialPosition;
		base.gameObject.SetActive(value: false);
		OnHidden();
		wasActivatedByPlayer = false;
	}

	protected override IEnumerator WaitToHide()
	{
		yield return new WaitForSeconds(displayDuration);
		// Hiding is postponed, one frame at a time, while the DoublePowerup panel is open.
		while (Singleton<PanelManager>.Instance.IsPanelVisible(Panel.DoublePowerup))
		{
			yield return null;
		}
		Hide();
		PrepareNext();
	}

	public bool WasActivatedByPlayer()
	{
		return wasActivatedByPlayer;
	}

	public void OnPowerupClick()
	{
		// Clicks count only while shown and only once per showing, because Hide clears
		// wasActivatedByPlayer.
		if (isActive && !wasActivatedByPlayer)
		{
			wasActivatedByPlayer = true;
			// Hide runs before the bonus, so the object is already inactive when OnActivateBonus
			// executes.
			OnAboutToHide();
			OnActivateBonus();
		}
	}

	protected override void SetRandomPosition()
	{
		int index = Random.Range(0, positions.Count);
		Transform transform = positions[index];
		// For RoePowerup while the assistant shows, index 0 is rerolled; with three positions each
		// retry hits 0 one time in three.
		if (Singleton<Tutorial>.Instance.assistantIsVisible && this is RoePowerup && index == 0)
		{
			SetRandomPosition();
		}
		else
		{
			base.transform.position = transform.position;
		}
	}

	protected override float RandomizeTimeout()
	{
		// Testing mode swaps in the testing timeout, except for planes in a group.
		return (!PowerupsController.isTestingMode || (this is PlanePowerup && (this as PlanePowerup).isOneOfManyPlanes)) ? Random.Range(frequencyMin, frequencyMax) : PowerupsController.GetRandomTestingTimeout();
	}
}
