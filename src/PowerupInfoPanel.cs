/*
 * Shows a kite or roe powerup's icon and translated bonus text in a panel that destroys itself
 * when disabled. The showing flag turns repeat Show calls into no-ops until Close resets it.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using TMPro;

public class PowerupInfoPanel : MonoBehaviour {
    
    public Image currentIcon;
    public TextMeshProUGUI bonus;
    public Button doubleButton;
    public TextMeshProUGUI doubleButtonText;
    public Button noDoubleButton;
    public TextMeshProUGUI noDoubleButtonText;
    bool showing = false;

    public void Close () {
        showing = false;
    }

    public void Show(KitePowerup powerup) {
        // A second Show while displayed is ignored, so the first powerup's content stays.
        if (showing)
            return;

        showing = true;
        currentIcon.sprite = powerup.icon;
        bonus.text = LocalizationManager.GetTextTranslation(powerup.bonusDescription);
        this.gameObject.SetActive(true);
    }

    public void Show(RoePowerup powerup)
    {
        if (showing)
            return;

        showing = true;
        currentIcon.sprite = powerup.icon;
        bonus.text = LocalizationManager.GetTextTranslation(powerup.bonusDescription);
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Disabling destroys the panel, so each instance is shown once.
    /// </summary>
    void OnDisable () {
        Destroy(this.gameObject);
    }
}
