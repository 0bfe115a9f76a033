/*
 * Sets a kite powerup's name and positions when it wakes, then on activation passes itself to the
 * shared bonus handler and plays the power-up sound.
 */
using UnityEngine;

public class KitePowerup : DefaultPowerup {
    public Sprite icon;
    public int duration;
    public string bonusDescription;
    public KitePowerupType kitePowerupType;
    public float bonusFactor;
    public static bool cheaperBuildingsUpgradePowerupIsOn = false;
    public static bool cheaperRawMaterialsPowerupIsOn = false;
    public static bool higherTapPowerPowerupIsOn = false;

    private void Awake() {
        powerupName = "Kite";
        // Read from a static member of PowerupsController, so every kite gets the same value.
        positions = PowerupsController.kitePositions;
    }

    protected override void OnActivateBonus() {
        Singleton<PowerupBonuses>.Instance.ActivateKiteBonus(this);
        Singleton<Sounds>.Instance.PlaySound(SoundName.PowerUp);
    }
}
