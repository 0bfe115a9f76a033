/*
 * Handles a powerup click: planes flagged isOneOfManyPlanes handle it themselves, others raise a
 * powerupClicked event; each click adds one to the power-up achievement.
 */
using UnityEngine;
using TMPro;
using I2.Loc;
using DG.Tweening;

public class PowerupClickable : MonoBehaviour {

    private DefaultPowerup powerup;

	void Awake () {
        // Reads the powerup from the parent object, once.
        powerup = transform.parent.GetComponent<DefaultPowerup>();
	}

    public void Click ()
    {
        if (powerup is PlanePowerup && ((PlanePowerup)powerup).isOneOfManyPlanes)
        {
            ((PlanePowerup)powerup).OnClick();
        }
        else
        {
            EventManager.TriggerEvent("powerupClicked", powerup.powerupName, powerup.powerupId);
        }
        Achievements.Instance.AddAmountToAchievement(1, AchievementType.PowerUp);
    }
}
