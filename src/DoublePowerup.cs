/*
 * Offers the player, when a powerup is used, its normal duration or a doubled one earned by
 * watching an ad. ShowPanel asks the panel manager for the DoublePowerup panel, fills it from the
 * powerup and wires two buttons that both close it. Only the ad path sets shouldDoubleDuration
 * first. A later callback passed to the panel manager calls the powerup's OnPowerupClick.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DoublePowerup : Singleton<DoublePowerup>
{
    [HideInInspector]
    public bool shouldDoubleDuration = false;

    public const int multiplier = 2;
    public void ShowPanel(DefaultPowerup powerup) {
        Singleton<PanelManager>.Instance.ShowPanel(
            gameObject,
            string.Empty,
               Background.SmallToMediumRectangular,
                Panel.DoublePowerup,
                true,
                Direction.Bottom,
                panelObject =>
                {
                    var powerupInfo = panelObject.GetComponent<PowerupInfoPanel>();

                    // Stays 0 for powerups other than RoePowerup or KitePowerup, so both buttons
                    // would read 0s.
                    int duration = 0;

                    if (powerup is RoePowerup) {
                        powerupInfo.Show(powerup as RoePowerup);
                        duration = (powerup as RoePowerup).duration;
                    }
                    else if (powerup is KitePowerup) {
                        powerupInfo.Show(powerup as KitePowerup);
                        duration = (powerup as KitePowerup).duration;
                    }
                    
                    powerupInfo.doubleButton.onClick.AddListener(() => {
                        Singleton<Ads>.Instance.ShowAd(() => {
                            shouldDoubleDuration = true;
                            Singleton<PanelManager>.Instance.TryToClosePanel(Panel.DoublePowerup);
                        }, true);
                    });
                    // For example, a duration of 10 shows "20s" followed by the ad sprite.
                    powerupInfo.doubleButtonText.text = $"{duration * multiplier}s {Sprites.advertisementSprite}";


                    powerupInfo.noDoubleButton.onClick.AddListener(() =>
                    {
                        Singleton<PanelManager>.Instance.TryToClosePanel(Panel.DoublePowerup);
                    });

                    powerupInfo.noDoubleButtonText.text = $"{duration}s";
                },
                null,
                null,
                null,
                () =>
                {
                    powerup.OnPowerupClick();
                },
                false,
                false,
                false,
                true
            );
    }
}
