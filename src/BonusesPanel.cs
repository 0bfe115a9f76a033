/*
 * Fills and wires the bonuses panel. When PanelManager shows it, each child of "Mask/Content" is
 * matched by index to Bonuses.Instance.bonuses and gets its localized texts, state and buy button,
 * which buys through an ad or through crystals. A separate coroutine counts down the
 * bonus-to-earnings timer and shows a pulsing button when it ends. The content transform cached by
 * the fill pass is reused by FocusWindowOnBonus to scroll. Indexes queued in
 * indexesOfBonusesToAnimate make that bonus's state text pulse once on the next fill.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;
using System.Linq;
using I2.Loc;
using DG.Tweening;
using UnityEngine.Events;

public class BonusesPanel : Singleton<BonusesPanel>
{
    [SerializeField]
    private GameObject bonusToEarningsContainer;

    [SerializeField]
    private GameObject bonusToEarningsButton;
    /// <summary>
    /// Created in Start, so AddBonusToAnimate must run after Start. Each entry is removed once its
    /// pulse has been started.
    /// </summary>
    private List<int> indexesOfBonusesToAnimate;

    private Transform content;
    /// <summary>
    /// Hashed once and fired as a trigger on the focused bonus after scrolling.
    /// </summary>
    private readonly int bonusHasBoughtAnimationAnimatorParameter = Animator.StringToHash("Pulse");
    /// <summary>
    /// Interval for both countdown coroutines.
    /// </summary>
    private float secondsBetweenUpdates = 1;

    private void Start()
    {
        // Stays hidden until either the timer is off now or the countdown below finishes.
        bonusToEarningsButton.gameObject.SetActive(false);
        if (ShouldShowBonusToEarningsTimeLeft())
        {
            StartCoroutine(UpdateBonusToEarningsTimeLeft());
        }
        else
        {
            ShowBonusToEarningsButton();
        }
        indexesOfBonusesToAnimate = new List<int>();
    }

    private void ShowBonusToEarningsButton()
    {
        bonusToEarningsButton.SetActive(true);
        // Without this check, every call would stack another endless scale tween on the same
        // transform.
        if (!DOTween.IsTweening(bonusToEarningsButton.transform, false))
        {
            // A loop count of -1 repeats forever, and Yoyo scales to 0.65 and back, one second
            // each way.
            bonusToEarningsButton.transform.DOScale(new Vector3(0.65f, 0.65f), 1f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
        }
    }

    public void Show(bool withAnimation)
    {
        // The last callback hides the bonuses tutorial step, and the coroutine on the next line
        // tries to show it again after a delay.
        PanelManager.Instance.ShowPanel(gameObject, "Bonusy", Background.One, Panel.Bonuses, true, Direction.Right, InformationInPanel, null, (_) => UpdateInformationInBonusesContainers(_), null, () => Tutorial.Instance.TryToHide(TutorialStep.Bonuses), false, false, false, true);
        StartCoroutine(Tutorial.Instance.TryToShowWithDelay(TutorialStep.Bonuses));
    }
    private void InformationInPanel(GameObject informationInPanelContainer)
    {
        StartCoroutine(PanelManager.Instance.SetScrollRect(Panel.Bonuses, informationInPanelContainer.transform.Find("Mask").GetComponent<ScrollRect>(), true, false));
        var button = informationInPanelContainer.transform.Find("Buy crystals button").gameObject;
        var promotionButtonsOnClick = button.GetComponent<Button>().onClick;
        promotionButtonsOnClick.AddListener(() =>
        {
            Singleton<BuyingCrystalsPanel>.Instance.Show();
        });
        // Fills the containers straight away, as soon as the panel's information area is set up.
        UpdateInformationInBonusesContainers(informationInPanelContainer);
    }

    public void AddBonusToAnimate(int index)
    {
        indexesOfBonusesToAnimate.Add(index);
    }

    private void SendBuyBonusEvent(string title)
    {
        AnalyticsEvents.EventsManagerMethods.OnBonusWasBought(title);
    }

    public void FocusWindowOnBonus(string bonusType)
    {
        Show(true);

        if (content == null)
        {
            Debug.LogError("Content of bonuses scrollrect is null!");
            return;
        }

        int bonusIndex = Bonuses.Instance.GetBonusIndex(bonusType);

        if (bonusIndex == -1)
        {
            Debug.LogError("There is no bonus with title " + bonusType);
            return;
        }

        var bonusTransform = content.GetChild(bonusIndex) as RectTransform;

        // Target Y is the child's Y negated minus half the viewport height. For a child at -500 in
        // an 800-high viewport: 500 - 400 = 100. The move waits 0.2 s, runs 0.3 s, then fires the
        // pulse trigger.
        DOTweenModuleUI.DOAnchorPosY(content as RectTransform, -bonusTransform.anchoredPosition.y - (content.parent as RectTransform).rect.height / 2, 0.3f).SetDelay(0.2f)
        .OnComplete(  () =>
        {
            bonusTransform.GetComponent<Animator>().SetTrigger(bonusHasBoughtAnimationAnimatorParameter);
        }  );
    }
    private void UpdateInformationInBonusesContainers(GameObject informationInPanelContainer)
    {
        var bonuses = Bonuses.Instance.bonuses;
        content = informationInPanelContainer.transform.Find("Mask/Content");
        // The loop index selects both the bonus and the container child, so child order must match
        // list order.
        for (int i = 0; i < bonuses.Count; i++)
        {
            // Bonuses whose title contains "fanów" are skipped, and their child is left as it is.
            if (bonuses[i].title.Contains("fanów"))
            {
                continue;
            }

            GameObject bonusContainer = content.GetChild(i).gameObject;
            bonusContainer.transform.Find("Title").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation(bonuses[i].title);
            var description = bonusContainer.transform.Find("Description").GetComponent<TextMeshProUGUI>();
            // The "/1/" placeholder gets the improvement text. The money branch below replaces
            // "/1/" again, which only changes anything if that text brought the placeholder back.
            // The money sprite is appended either way.
            description.text = LocalizationManager.GetTextTranslation(bonuses[i].description).Replace("/1/", bonuses[i].GetDescriptionOfAddedImprovement(false));

            if (bonuses[i].type == BonusType.Money)
            {
                // The money price is recalculated from current income on every fill, before it is
                // displayed.
                bonuses[i].moneyPrice = Bonuses.Instance.GetIncome((int)bonuses[i].feature);
                description.text = description.text.Replace("/1/", DisplayedAmount.GetDisplayedAmount(bonuses[i].moneyPrice)) + Sprites.moneySprite;
            }

            Text stateText = bonusContainer.transform.Find("State/Text").GetComponent<Text>();

            // Every fill starts a new countdown, and each one stops when its text object is
            // destroyed or its time runs out.
            if (bonuses[i].ShouldDisplayRemainingTime())
            {
                StartCoroutine(UpdateBonusTimeLeft(bonuses[i], stateText));
            }
            else if (bonuses[i].ShouldDisplayDescriptionOfAddedImprovement())
            {
                stateText.text = bonuses[i].GetDescriptionOfAddedImprovement(true);
            }

            // The pulse plays once, and the index is dropped so later refreshes don't repeat it.
            if (indexesOfBonusesToAnimate.Contains(i))
            {
                indexesOfBonusesToAnimate.Remove(i);
                StartCoroutine(PanelManager.Instance.StartPulseNotLoopAnimation(stateText.GetComponent<Animator>()));
            }

            var buyButton = bonusContainer.transform.Find("Buy").gameObject;
            var bonusPrice = bonuses[i].GetPrice();
            // A price of zero marks a bonus bought by watching an ad instead of paying crystals.
            var buyBonusForAdvertisement = bonusPrice == 0;
            TextMeshProUGUI buyButtonText = buyButton.transform.Find("Text").GetComponent<TextMeshProUGUI>();
            buyButtonText.text = buyBonusForAdvertisement ? Sprites.advertisementSprite : DisplayedAmount.GetDisplayedAmount((long)bonusPrice) + " " + Sprites.crystalsSprite;

            if (bonuses[i].MaxLevel())
            {
                buyButtonText.text = LocalizationManager.GetTextTranslation("MAX");
                // At max level the pay component is removed. The crystal branch re-adds it if the
                // bonus becomes buyable again.
                Destroy(buyButton.GetComponent<PayButton>());
            }

            Button buyButtonButton = buyButton.GetComponent<Button>();
            // Clearing listeners before rewiring keeps repeated fills from stacking handlers, so
            // the click sound has to be added back.
            buyButtonButton.onClick.RemoveAllListeners();
            buyButtonButton.gameObject.GetComponent<ButtonSound>().AddButtonOnClickListener();

            // Copied into a local so the click lambdas keep this bonus's title.
            var title = bonuses[i].title;

            if (Bonuses.Instance.CanBuy(bonuses[i]))
            {
                if (buyBonusForAdvertisement)
                {
                    buyButtonButton.onClick.AddListener(() =>
                    {
                        Ads.Instance.ShowAd(() =>
                        {
                            // When the ad completes, it applies the first zero-priced bonus in the
                            // list, looked up at that moment, then refreshes and logs.
                            Bonuses.Instance.GetUnityActionForBuyButton(bonuses.First(_=>_.GetPrice() == 0))();
                            PanelManager.Instance.TryToRefreshInformationInPanel(Panel.Bonuses);
                            SendBuyBonusEvent(title);
                            AnalyticsEvents.EventsManagerMethods.OnAdWasWatched("Zakładka bonusy - Bonus do zarobków");
                        }, false);
                    });
                }
                else
                {
                    PayButton payButton = buyButton.GetComponent<PayButton>();

                    if (payButton == null)
                    {
                        payButton = buyButton.AddComponent<PayButton>();
                    }

                    payButton.SetTypeAndPrice(PayButtonType.Crystals, bonusPrice);

                    // Listeners run in order: crystals are taken, the bonus action runs, the panel
                    // refreshes, then analytics. The bonus action is fetched now, while i still
                    // points at this bonus.
                    buyButtonButton.onClick.AddListener(() => Player.SubtractCrystals((long)bonusPrice));
                    buyButtonButton.onClick.AddListener(Bonuses.Instance.GetUnityActionForBuyButton(bonuses[i]));
                    buyButtonButton.onClick.AddListener(() => PanelManager.Instance.TryToRefreshInformationInPanel(Panel.Bonuses));
                    buyButtonButton.onClick.AddListener(() => SendBuyBonusEvent(title));
                }
            }
            else
            {
                buyButtonButton.interactable = false;
                if (buyBonusForAdvertisement)
                {
                    // An unbuyable ad bonus loses its ad component, along with the button being
                    // made non-interactive.
                    Destroy(buyButtonButton.GetComponent<AdButton>());
                }
            }
        }
    }

    public void OnBonusToEarningsAdWasShown()
    {
        bonusToEarningsButton.gameObject.SetActive(false);
    }
    public bool ShouldShowBonusToEarningsTimeLeft()
    {
        return Bonuses.Instance.BonusToEarningsIsOn();
    }

    public System.Collections.IEnumerator UpdateBonusToEarningsTimeLeft()
    {
        var timeLeftText = bonusToEarningsContainer.transform.Find("Text").GetComponent<TextMeshProUGUI>();
        // Redraws the remaining seconds each interval while the bonus is active. After it ends,
        // the text is cleared and the button is shown without starting its tween.
        while (Bonuses.Instance.BonusToEarningsIsOn())
        {
            float timeLeft = (float)(Bonuses.Instance.timeWhenBonusToEarningsWillFinish - DateTime.UtcNow).TotalSeconds;
            timeLeftText.text = DisplayedLeftTime.WithoutSquareBracketsAndWithoutZeros(timeLeft);
            yield return new WaitForSeconds(secondsBetweenUpdates);
        }
        timeLeftText.text = string.Empty;
        bonusToEarningsButton.SetActive(true);
    }

    private System.Collections.IEnumerator UpdateBonusTimeLeft(Bonus bonus, Text stateText)
    {
        float timeLeft = 1f;
        // Below one second left it yields one frame instead of a full interval, so it sees the
        // expiry promptly. It stops once the time goes negative or the text is destroyed.
        while (stateText != null && timeLeft >= 0f)
        {
            timeLeft = (float)(bonus.endDate - DateTime.UtcNow).TotalSeconds;
            var displayedLeftTime = DisplayedLeftTime.WithoutSquareBracketsAndWithoutZeros(timeLeft);
            stateText.text = displayedLeftTime;
            yield return timeLeft >= 1f ? new WaitForSeconds(secondsBetweenUpdates) : null;
        }
        if (stateText != null)
        {
            stateText.text = string.Empty;
        }
        // Refreshes even if the text was destroyed, so the state and buy buttons reflect the
        // expired bonus.
        PanelManager.Instance.TryToRefreshInformationInPanel(Panel.Bonuses);
    } 
}
