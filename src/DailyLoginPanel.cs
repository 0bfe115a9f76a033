/*
 * Runs the daily-login reward panel. On start it refreshes the reward data, then either refreshes
 * the panel if it is open or force-shows it as a flash panel when a reward can be collected. Show
 * gives PanelManager a setup callback that binds each reward entry to the panel's children, wires
 * the collect button and starts a loop that rewrites the countdown text. A second callback closes
 * and reopens the panel. Both pulse helpers set the same animator bool.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using TMPro;
using DG.Tweening;

public class DailyLoginPanel : Singleton<DailyLoginPanel>
{

    #region Unity Components
    public Animator menuPulseAnimator;
    #endregion

    /// <summary>
    /// Seconds between countdown text updates in UpdateAppearance.
    /// </summary>
    private float updateTime = 1f;
    private const string pulseTrigger = "Pulse";
    private TextMeshProUGUI description;
    private Animator collectRewardButtonAnimator;

    private void Start()
    {
        // A zero delay still yields once, so the first refresh happens after Start has returned.
        StartCoroutine(Refresh(0f));
    }

    private void StartOrStopMenuPulseAnimation(bool start) { menuPulseAnimator.SetBool(pulseTrigger, start); }

    public void Show(bool force, bool isFlashPanel = false)
    {
        DailyLogin.Instance.UpdateDataInRewardsTable();
        PanelManager.Instance.ShowPanel(
            gameObject,
            "Codzienne logowanie",
            Background.MediumNavyBlue,
            Panel.DailyLogin,
            force,
            Direction.Right,
            delegate (GameObject panelInstance)
            {
                for (int i = 0; i < DailyLogin.Instance.rewards.Length; ++i)
                {
                    // Reward i is bound to the i-th child of "Rewards", so the order of those
                    // children must match the rewards array, and there must be at least as many
                    // children as rewards.
                    DailyLogin.Instance.rewards[i].frame = panelInstance.transform.Find("Rewards").GetChild(i).Find("Frame").gameObject;
                    DailyLogin.Instance.rewards[i].tick = panelInstance.transform.Find("Rewards").GetChild(i).Find("Collected").gameObject;

                    // Display money
                    if (DailyLogin.Instance.rewards[i].IsRewardMoney())
                        panelInstance.transform.Find("Rewards").GetChild(i).Find("Reward").GetComponent<Text>().text = DisplayedAmount.GetDisplayedAmount(DailyLogin.Instance.rewards[i].Money());

                    // Refresh rewards
                    DailyLogin.Instance.rewards[i].UpdateAppearance();
                }
                description = panelInstance.transform.Find("Time to collection").GetComponent<TextMeshProUGUI>();
                Button collectButton = panelInstance.transform.Find("Collect").GetComponent<Button>();
                var isCollectButtonInteractable = DailyLogin.Instance.CanRewardBeCollected();
                // With nothing to collect, the panel is closed at once, and the button is never
                // wired or animated.
                if (isCollectButtonInteractable == false)
                {
                    PanelManager.Instance.TryToClosePanel(Panel.DailyLogin);
                    return;
                }
                collectButton.interactable = isCollectButtonInteractable;
                collectButton.onClick.AddListener(DailyLogin.Instance.CollectReward);
                collectRewardButtonAnimator = collectButton.GetComponent<Animator>();
                StartOrStopCollectButtonPulseAnimation(isCollectButtonInteractable);
                DailyLogin.Instance.UpdateNearestTimeAfterPlayerCanAcceptReward(true);
                StartCoroutine(UpdateAppearance());
            },
            delegate (GameObject panelInstance)
            {
                PanelManager.Instance.TryToClosePanel(Panel.DailyLogin);
                Show(force: false, isFlashPanel: false);
            },
            null,
            null,
            null,
            false,
            true,
            isFlashPanel,
            force
        );
        // This runs right after ShowPanel is called, whether or not the setup callback later
        // closes the panel.
        StartOrStopMenuPulseAnimation(start: false);
    }

    public IEnumerator Refresh(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        DailyLogin.Instance.UpdateDataInRewardsTable();
        // If the panel is open, it is only refreshed, even when a reward is collectable.
        if (PanelManager.Instance.IsPanelVisible(Panel.DailyLogin))
            PanelManager.Instance.TryToRefreshPanel(Panel.DailyLogin);
        else if (DailyLogin.Instance.CanRewardBeCollected() && PanelManager.Instance.IsPanelVisible(Panel.DailyLogin) == false)
            Show(force: true, isFlashPanel: true);
    }

    private IEnumerator UpdateAppearance()
    {
        // The loop ends once description is null, and a destroyed Unity component also compares
        // equal to null, so the coroutine stops when the panel's text object is destroyed.
        while (description != null)
        {
            // The remaining time is the nearest collectable time minus Player's current UTC time,
            // in seconds as a float.
            description.text = LocalizationManager.GetTextTranslation("Czas do odbioru:") + " " + DisplayedLeftTime.WithoutSquareBracketsAndWithoutZeros((float)(DailyLogin.Instance.nearestTimeWhenPlayerCanCollectReward - Player.DateTimeUtcNow()).TotalSeconds);
            yield return new WaitForSeconds(updateTime);
        }
    }

    private void StartOrStopCollectButtonPulseAnimation(bool start) { collectRewardButtonAnimator.SetBool(pulseTrigger, start); }
}
