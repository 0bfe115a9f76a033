/*
 * Builds and runs the crystal shop panel and a separate free-crystals button. Start loads the
 * saved buying data, fills the amount-to-product-id table and starts the button countdown. Show
 * opens the panel only when online, and the panel manager then calls OpenPanelWithData, which
 * fills each offer from the table and wires the store callbacks. Watching ads grants crystals, and
 * every third ad starts a cooldown that both coroutines count down against the same saved
 * timestamp.
 */
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using I2.Loc;
using UnityEngine.Purchasing;

public class BuyingCrystalsPanel : Singleton<BuyingCrystalsPanel>
{
    /// <summary>
    /// Keys are crystal amounts and values are store product ids, for example 250 maps to
    /// "250crystals"; purchases look amounts up by id.
    /// </summary>
    private Dictionary<int, string> priceIdPair = new Dictionary<int, string>();

    [SerializeField]
    Button freeCrystals;
    [SerializeField]
    TextMeshProUGUI freeCrystalsText;
    BuyingCrystalsPanelUI ui;
    /// <summary>
    /// Shared by both countdown coroutines, so the displayed wait time refreshes once a minute.
    /// </summary>
    public readonly WaitForSeconds freeCrystalsButtonUpdateFrequency = new WaitForSeconds(60f);
    public const int freeCrystalsReward = 25;
    public const double freeAdWaitTimeInHours = 2;
    private GameObject kryształyContainer;
    private GameObject errorMessage;
    private Button redeemCodeButton;
    private const float numberOfSecondsBeforeRespond = 3f;
    private BuyingCrystalsData data;
    private float waitTimeForErrorInfo = 0.1f;
    private readonly Vector3 checkFreeTextPunchValue = new Vector3(0, 0, 20);
    private readonly float checkFreeTextPunchDuration = 2f;

    private void Start()
    {
        data = Player.Instance.buyingCrystalsData;

        // The order here must match the order of the offer panels under the offers container,
        // because each panel picks its amount by sibling index.
        List<int> testIDList = new List<int> { 250, 850, 2000, 5000, 12000, 35000 };
        foreach(int testID in testIDList)
        {
            priceIdPair.Add(testID, testID + "crystals");
        }
        StartCoroutine(UpdateFreeCrystalsButton());
        if (CameraSettings.Instance.IsScreenAspectLow()) MoveFreeCrystalsButtonDown();
    }
    void InformationInPanel(GameObject containerWithContentAndUI)
    {
        ui = containerWithContentAndUI.GetComponent<BuyingCrystalsPanelUI>();
        kryształyContainer = containerWithContentAndUI.transform.Find("Offers container").gameObject;
        errorMessage = containerWithContentAndUI.transform.Find("Error message").gameObject;

        if (IsInitialized())
        {
            foreach (Transform crystalsPanel in kryształyContainer.transform)
            {
                // The sixth child takes the sixth key, 35000; a seventh child would throw, and
                // OpenPanelWithData would then close the panel and show the server problem panel.
                int amount = priceIdPair.Keys.ToList()[crystalsPanel.GetSiblingIndex()];
                crystalsPanel.transform.Find("Amount of crystals").GetComponent<TextMeshProUGUI>().text =
                    DisplayedAmount.GetDisplayedAmountWithSpaces(amount) + Sprites.crystalsSprite;
                GameObject buyButton = crystalsPanel.transform.Find("Buy").gameObject;
                IAPButton buyingButton = buyButton.GetComponent<IAPButton>();
                buyingButton.onPurchaseComplete.AddListener(OnPurchaseSucceed);
                buyingButton.onPurchaseFailed.AddListener(OnPurchaseFailed);
            }
            // Rocks the free label to 20 degrees on z and back over 2 seconds each way, looping
            // without end.
            ui.freeTextContainer.transform.DORotate(checkFreeTextPunchValue, checkFreeTextPunchDuration, RotateMode.Fast).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutQuart);
            ui.adOffer.amountOfCrystals.text = freeCrystalsReward + " " + Sprites.crystalsSprite;
            ui.adOffer.buy.onClick.AddListener(FreeCrystals);
            // When the cooldown is still running, the ad button stays hidden until UpdateWaitTime
            // sees the cooldown end.
            if (!CanReceiveFreeCrystals())
            {
                ui.adOffer.buy.gameObject.SetActive(false);
                StartCoroutine(UpdateWaitTime());
            }
            redeemCodeButton = containerWithContentAndUI.transform.Find("Redeem code").GetComponent<Button>();
            if (RedeemCode.Instance.CanRewardBeCollected()) redeemCodeButton.onClick.AddListener(RedeemCode.Instance.ShowPanel);
            else OnCodeRewardCannotBeCollected();
        }
        else
        {
            kryształyContainer.SetActive(false);
            errorMessage.SetActive(true);
            // Shown instead of the offers when the store has not finished initializing.
            errorMessage.GetComponent<Text>().text = LocalizationManager.GetTextTranslation("Nie udało się połączyć ze sklepem");
        }
    }
    public IEnumerator UpdateWaitTime()
    {
        ui.adOffer.buy.gameObject.SetActive(false);
        ui.adOfferWaitTime.gameObject.SetActive(true);
        // Loops until the saved cooldown time is reached, then restores the ad button.
        while (!CanReceiveFreeCrystals())
        {
            ui.adOfferWaitTime.text = LocalizationManager.GetTextTranslation("Czas oczekiwania:") + "\n" + GetAdWaitTime();
            yield return freeCrystalsButtonUpdateFrequency;
        }
        ui.adOfferWaitTime.gameObject.SetActive(false);
        ui.adOffer.buy.gameObject.SetActive(true);
    }
    IEnumerator UpdateFreeCrystalsButton()
    {
        // Kept non-interactable while the cooldown runs, with its label showing the remaining
        // time.
        freeCrystals.interactable = false;
        while (!CanReceiveFreeCrystals())
        {
            freeCrystalsText.text = GetAdWaitTime();
            yield return freeCrystalsButtonUpdateFrequency;
        }
        freeCrystals.interactable = true;
        freeCrystalsText.text = "FREE";
    }
    void OpenPanelWithData(GameObject containerWithContentAndUI)
    {
        try
        {
            InformationInPanel(containerWithContentAndUI);
        }
        catch
        {
            PanelManager.Instance.TryToClosePanel(Panel.BuyingCrystals);
            ProblemWithServer.showWrongDateInformation = true;
            ProblemWithServer.Instance.TryToShowPanel();
        }
    }
    public void Show()
    {
        if (!NoInternetConnection.Instance.isOnline)
        {
            NoInternetConnection.Instance.OnNoInternetConnection(true);
            return;
        }
        // OpenPanelWithData is passed as the callback that receives the panel content container.
        PanelManager.Instance.ShowPanel(gameObject, "Kup kryształy", Background.Large, Panel.BuyingCrystals, true, Direction.Right, OpenPanelWithData, null, null, null, null, false, false, false, true);
        // The analytics flag is true when the bonuses panel is not visible at the moment of
        // opening.
        AnalyticsEvents.EventsManagerMethods.OnBuyingCrystalsPanelWasShown(!PanelManager.Instance.IsPanelVisible(Panel.Bonuses));
    }
    void MoveFreeCrystalsButtonDown()
    {
        freeCrystals.GetComponent<RectTransform>().localPosition -= new Vector3(0, 419.5001f);
    }
    public void FreeCrystalsButtonWasPressed()
    {
        AnalyticsEvents.EventsManagerMethods.OnFreeCrystalsButtonWasPressed();
    }
    public void FreeCrystals()
    {
        // The reward, counter update and save all run in the callback passed to the ad call.
        Ads.Instance.ShowAd(() =>
        {
            Player.AddCrystals(freeCrystalsReward, AnalyticsEvents.SourceOfCrystalEarnings.Ad);
            EarningsAnimatorManager.Instance.PlayCurrencyEarnAnimation(freeCrystalsReward, PositionsConverter.GetMousePosition(), CurrencyAnimType.Crystals, CanvasType.AboveUI);
            data.adWasWatched++;
            // After three ads the counter resets and the cooldown starts: two hours normally, or
            // two minutes with the shorter test time.
            if (data.adWasWatched >= 3)
            {
                data.adWasWatched = 0;
                if (Testing.Instance.shorterTime)
                {
                    data.canReceiveFreeCrystals = Player.DateTimeUtcNow().AddMinutes(2);
                }
                else
                {
                    data.canReceiveFreeCrystals = Player.DateTimeUtcNow().AddHours(freeAdWaitTimeInHours);
                }
                // Both countdowns restart so the free button and the in-panel ad offer lock
                // together.
                StartCoroutine(UpdateFreeCrystalsButton());
                StartCoroutine(UpdateWaitTime());
            }
            // Saved after every ad, so the counter survives restarts even before the third ad.
            Player.Instance.SaveBuyingCrystals(data);
            AnalyticsEvents.EventsManagerMethods.OnAdWasWatched("Zakładka kupowanie kryształów - darmowe kryształy");
        }, true);
    }

    public bool CanReceiveFreeCrystals()
    {
        // Uses less-or-equal, so the reward is available at the exact cooldown moment.
        return data.canReceiveFreeCrystals <= Player.DateTimeUtcNow();
    }

    public bool IsInitialized()
    {
        return (CodelessIAPStoreListener.initializationComplete);
    }

    public void OnCodeRewardCannotBeCollected()
    {
        redeemCodeButton.gameObject.SetActive(false);
        float pixelsToDeduct = 23.5f;
        // Moves the bottom edge of the offers container by 23.5 units.
        kryształyContainer.GetComponent<RectTransform>().offsetMin -= new Vector2(0, pixelsToDeduct);
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        // Waits 0.1 seconds before replacing the offers with the error message.
        DOTween.Sequence().SetDelay(waitTimeForErrorInfo).OnComplete(() =>
        {
            kryształyContainer.SetActive(false);
            errorMessage.SetActive(true);
            errorMessage.GetComponent<Text>().text = LocalizationManager.GetTextTranslation("Nie udało się zakupić kryształów");
        });
    }

    public void OnPurchaseSucceed(Product product)
    {
        // Reverse lookup by product id; an id missing from the table yields the default key 0, so
        // no crystals are added.
        int amountOfCrystals = priceIdPair.FirstOrDefault(x => x.Value == product.definition.id).Key;
        Player.AddCrystals(amountOfCrystals, AnalyticsEvents.SourceOfCrystalEarnings.Bought);
        EarningsAnimatorManager.Instance.PlayCurrencyEarnAnimation(amountOfCrystals, PositionsConverter.GetMousePosition(), CurrencyAnimType.Crystals, CanvasType.AboveUI);
    }

    public string GetAdWaitTime()
    {
        // Passes the remaining cooldown in seconds, for example 1.5 hours left gives 5400.
        return DisplayedLeftTime.WithoutSquareBracketsAndWithoutZerosOnlyHoursAndMinutes((float)(data.canReceiveFreeCrystals - Player.DateTimeUtcNow()).TotalSeconds);
    }
}
