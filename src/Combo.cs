/*
 * Tracks a combo bonus that rises five percent per AddPercent call and falls to zero if no call
 * comes within stepTime seconds. A coroutine polls every 0.05 seconds to drain the timer bar and
 * reset on expiry; GetMultiplier turns the capped percent into a factor.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Combo : Singleton<Combo>
{
    [SerializeField] private Image timeLeft;
    [SerializeField] private TextMeshProUGUI percentText;

    private float stepTime => 60f + Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.ComboTime, false, false);
    private int maxPercent => System.Convert.ToInt32(250f + Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.ComboMultiplier, false, false)) + Singleton<Bonuses>.Instance.GetComboMultiplier();
    private int percent;
    /// <summary>
    /// Before any AddPercent this holds the default DateTime, so the window reads as expired and
    /// resets each tick.
    /// </summary>
    private System.DateTime timeStart;
    private readonly WaitForSeconds delay = new WaitForSeconds(0.05f);
    private const int percentStep = 5;

    private void Start()
    {
        StartCoroutine(UpdateTimeLeft());
    }

    private IEnumerator UpdateTimeLeft()
    {
        while (true)
        {
            float timePassed = (float)(Player.DateTimeUtcNow() - timeStart).TotalSeconds;
            timeLeft.fillAmount = 1f - (timePassed / stepTime);
            if (timePassed >= stepTime)
            {
                percent = 0;
                UpdatePercent();
            }
            yield return delay;
        }
    }

    /// <summary>
    /// percent can exceed maxPercent if the cap later shrinks, so reads clamp it here.
    /// </summary>
    private float GetPercent()
    { return percent > maxPercent ? maxPercent : percent; }

    public void UpdatePercent()
    {
        percentText.text = percent > 0 ? GetPercent() + "%" : "0%";
    }

    public float GetMultiplier()
    {
        // For example, a capped percent of 50 yields 1.5.
        return 1f + (GetPercent() / 100f);
    }

    public void AddPercent()
    {
        // The timer restarts even at the cap, keeping a maxed combo alive.
        timeStart = Player.DateTimeUtcNow();
        if (percent >= maxPercent) return;
        percent += percentStep;
        UpdatePercent();
    }
}
