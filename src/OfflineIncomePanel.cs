/*
 * Shows a returning player how long they were away, what they earned offline and their points, and
 * lets them collect the money once or doubled after watching an ad. ShowPanel hands the panel to
 * PanelManager and hides its close button. Once the panel is shown, OnPanelWasShown caches the UI
 * component, writes the elapsed time into six digit slots and starts their scramble animations,
 * then wires up and disables both take buttons and fills the box indicators.
 * SetIncomeAndWorkerWages must run after that, because it uses the cached UI; it stops the
 * scrambling and enables collecting. The money and areAnimationsFinished fields are shared by the
 * coroutines and the button handlers.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class OfflineIncomePanel : Singleton<OfflineIncomePanel>
{
    /// <summary>
    /// Buttons that OnNoIncome hides. ShowPanel adds the close button on every call, so repeated
    /// calls add more entries.
    /// </summary>
    List<Button> objectsToHide = new List<Button>();

    GameObject time;
    int timeInSeconds;
    ulong money;
    ulong workerWages;
    int points;
    /// <summary>
    /// Once true, every running AnimateDigit loop exits on its next check and restores its final
    /// digit.
    /// </summary>
    bool areAnimationsFinished = false;
    bool shouldFinishAnimations = false;
    /// <summary>
    /// Wait between scramble steps, also subtracted from each digit's finishDelay on every step.
    /// </summary>
    float delayBetweenRandomDigitChanges = 0.05f;
    const float scalingDownFactor = 1.25f;
    OfflineIncomePanelUI offlineIncomePanelUI;

    Dictionary<string, char> expirationTime = new Dictionary<string, char>();

    public void ShowPanel(int offlineTimeSeconds)
    {
        timeInSeconds = offlineTimeSeconds;
        // OnPanelWasShown runs once the panel object exists, and everything that reads
        // offlineIncomePanelUI depends on it having run.
        PanelManager.Instance.ShowPanel(gameObject, "Witaj ponownie!", Background.DimmedSlidable, Panel.OfflineIncome, false, null, OnPanelWasShown, null, null, null,
            () => EventManager.TriggerEvent("offlineIncomePanelWasClosedOrNotShown"), false, false, false, true); 

        // The close button is hidden so that leaving goes through a take button; it is kept so
        // OnNoIncome can hide it again.
        Button closeButton = PanelManager.Instance.GetCloseButton(Panel.OfflineIncome);
        closeButton.gameObject.SetActive(false);
        objectsToHide.Add(closeButton);
    }
    void OnPanelWasShown(GameObject target) 
    { 
        offlineIncomePanelUI = target.GetComponent<OfflineIncomePanelUI>();

        // Must follow the GetComponent call, because SetOfflineTime reads
        // offlineIncomePanelUI.time.
        SetOfflineTime(target);
        UpdateButtons();
        UpdateBoxes();
    }

    public void SetIncomeAndWorkerWages(ulong income, ulong workerWages, int points)
    {
        // income is a ulong, so this only catches zero. Then wages are zeroed too and OnNoIncome
        // switches to a single take button after one second.
        if (income <= 0)
        {
            income = 0;
            workerWages = 0;
            StartCoroutine(OnNoIncome(1f));
        }

        this.money = income;
        this.workerWages = workerWages;

        offlineIncomePanelUI.money.text = DisplayedAmount.GetDisplayedAmount(income) + " " + Sprites.moneySprite;
        offlineIncomePanelUI.points.text = DisplayedAmount.GetDisplayedAmount(points) + " " + Sprites.navyBlueBottleSprite;
        // Ends the digit scramble right away, whatever delay each digit has left.
        areAnimationsFinished = true;
        OnAnimationsOfDigitsAreFinished();
    }

    void OnAnimationsOfDigitsAreFinished()
    {
        // With zero money both buttons stay disabled here, and OnNoIncome enables the plain take
        // button later.
        if (money > 0)
        {
            offlineIncomePanelUI.take.interactable = true;
            offlineIncomePanelUI.takeX2.interactable = true;
            offlineIncomePanelUI.takeX2.gameObject.AddComponent<AdButton>();
        }
    }

    /// <summary>
    /// value needs at least six characters; they fill the slots left to right, two per unit.
    /// </summary>
    void UpdateTimeContainer(string value)
    {
        time.transform.Find("Hour 1/Text").GetComponent<TextMeshProUGUI>().text = value[0].ToString();
        time.transform.Find("Hour 2/Text").GetComponent<TextMeshProUGUI>().text = value[1].ToString();
        time.transform.Find("Minute 1/Text").GetComponent<TextMeshProUGUI>().text = value[2].ToString();
        time.transform.Find("Minute 2/Text").GetComponent<TextMeshProUGUI>().text = value[3].ToString();
        time.transform.Find("Second 1/Text").GetComponent<TextMeshProUGUI>().text = value[4].ToString();
        time.transform.Find("Second 2/Text").GetComponent<TextMeshProUGUI>().text = value[5].ToString();
    }
    void SetOfflineTime(GameObject target)
    {
        TimeSpan ts = TimeSpan.FromSeconds(timeInSeconds);

        time = offlineIncomePanelUI.time;

        // Hours absorb whole days, so 90061 s (1 d 1 h 1 m 1 s) becomes "250101" under the
        // HH:MM:SS labels.
        if (ts.TotalHours < 100)
        {
            string hour = Convert.ToInt32(ts.Hours + 24 * ts.Days).ToString("D2");
            string minute = ts.Minutes.ToString("D2");
            string second = ts.Seconds.ToString("D2");
            UpdateTimeContainer(hour + minute + second);
        }
        else if (ts.TotalDays < 100)
        {
            // From 100 hours up to 100 days the labels become D/H/M; 5 d 4 h 30 m shows "050430".
            string day = ts.Days.ToString("D2");
            string hour = ts.Hours.ToString("D2");
            string minute = ts.Minutes.ToString("D2");
            UpdateTimeContainer(day + hour + minute);
            time.transform.Find("HH").GetComponent<TextMeshProUGUI>().text = "D";
            time.transform.Find("MM").GetComponent<TextMeshProUGUI>().text = "H";
            time.transform.Find("SS").GetComponent<TextMeshProUGUI>().text = "M";
        }
        else
        {
            int month = 0;
            // Counts 30-day months while more than 30 days remain. With 125 days the subtractions
            // go 95, 65, 35, 5, giving 4 months and a 5-day remainder that feeds the day and hour
            // digits.
            for (int days = 30; ts.TotalDays > days; ts = ts.Subtract(TimeSpan.FromDays(days)))
            {
                month++;
            }

            if (month < 100)
            {
                string monthString = month.ToString("D2");
                string day = ts.Days.ToString("D2");
                string hour = ts.Hours.ToString("D2");
                UpdateTimeContainer(monthString + day + hour);
                time.transform.Find("HH").GetComponent<TextMeshProUGUI>().text = "M";
                time.transform.Find("MM").GetComponent<TextMeshProUGUI>().text = "D";
                time.transform.Find("SS").GetComponent<TextMeshProUGUI>().text = "H";
            }
            else
            {
                // At 100 or more months the time display is hidden, but the animation loop below
                // still runs over its children.
                this.time.SetActive(false);
            }
        }

        float delay = 0.25f;
        // Only digit slots lack their own TextMeshProUGUI; the HH/MM/SS labels have one and are
        // skipped. Each slot settles 0.25 s after the one before.
        foreach(Transform timeText in time.transform)
        {
            TextMeshProUGUI digitAnimation = timeText.GetComponent<TextMeshProUGUI>();
            if (digitAnimation == null)
            {
                StartCoroutine(AnimateDigit(timeText.transform.Find("Text").GetComponent<TextMeshProUGUI>(), delay, true));
                delay += 0.25f;
            }
        }
    }

    IEnumerator AnimateDigit(TextMeshProUGUI digitAnimation, float finishDelay, bool takePreviousNumberInAccount)
    {
        // The real digit is saved before scrambling and written back when the loop ends.
        string finalValue = digitAnimation.text;

        int numberOfRandomValues;
        string currentText;
        // With takePreviousNumberInAccount true, the loop runs until finishDelay reaches zero or
        // areAnimationsFinished is set.
        while (!areAnimationsFinished && (finishDelay > 0 || (!takePreviousNumberInAccount && expirationTime.Count == 0)))
        {
            numberOfRandomValues = 0;
            currentText = digitAnimation.text;
            // Makes up to six draws for a digit that differs from the current one, so most steps
            // visibly change; after that a repeat is kept.
            do
            {
                digitAnimation.text = UnityEngine.Random.Range(0, 10).ToString();
                numberOfRandomValues++;
            }
            while (currentText == digitAnimation.text && numberOfRandomValues <= 5);

            finishDelay -= delayBetweenRandomDigitChanges;

            if (!takePreviousNumberInAccount && !shouldFinishAnimations && finishDelay <= 0)
            {
                shouldFinishAnimations = true;
            }

            yield return new WaitForSeconds(delayBetweenRandomDigitChanges);
        }
        digitAnimation.text = finalValue;
    }

    /// <summary>
    /// Delayed so the no-income layout appears after the panel has opened; it shows only the plain
    /// take button, which collects zero.
    /// </summary>
    IEnumerator OnNoIncome(float delay)
    {
        yield return new WaitForSeconds(delay);
        areAnimationsFinished = true;
        offlineIncomePanelUI.take.gameObject.SetActive(true);
        offlineIncomePanelUI.take.interactable = true;
        offlineIncomePanelUI.takeX2.gameObject.SetActive(false);
        foreach (Button obj in objectsToHide)
        {
            obj.gameObject.SetActive(false);
        }
    }

    void Take()
    {
        // Pays whatever money holds, which is already doubled if the ad path ran.
        Player.AddMoney(money, 0f);
        PanelManager.Instance.TryToClosePanel(Panel.OfflineIncome);
        EarningsAnimatorManager.Instance.PlayCurrencyEarnAnimation((long)money, PositionsConverter.GetMousePosition(), CurrencyAnimType.Money, CanvasType.AboveUI);
        OfflineIncomeManager.Instance.OnIncomePanelWasClosed();
    }

    void OnAdButtonWasPressed()
    {
        Ads.Instance.ShowAd(OnAfterAdWasWatched, true);
    }

    void OnAfterAdWasWatched()
    {
        // Doubled before the animation, so the text swap at the scale peak and a later Take both
        // use the new amount.
        money *= 2;
        StartCoroutine(TakeX2Animation());
        AnalyticsEvents.EventsManagerMethods.OnAdWasWatched("Offline income - Odbierz x2");
    }

    IEnumerator TakeX2Animation()
    {
        offlineIncomePanelUI.takeX2.gameObject.SetActive(false);
        float scale = scalingDownFactor;
        float scaleSpeed = 0.5f;
        // Scales the amount up to 1.25 and back over two 0.5 s yoyo loops; the text changes at the
        // 0.5 s peak.
        offlineIncomePanelUI.money.transform.DOScale(new Vector3(scale, scale), scaleSpeed).SetLoops(2, LoopType.Yoyo).SetEase(Ease.Linear);
        yield return new WaitForSeconds(0.5f);
        offlineIncomePanelUI.money.text = DisplayedAmount.GetDisplayedAmount(money) + " " + Sprites.moneySprite;
    }

    void UpdateButtons()
    {
        // Listeners are added each time the panel is shown, and the buttons stay locked until the
        // amounts are known.
        offlineIncomePanelUI.take.onClick.AddListener(Take);
        offlineIncomePanelUI.take.interactable = false;
        offlineIncomePanelUI.takeX2.onClick.AddListener(OnAdButtonWasPressed);
        offlineIncomePanelUI.takeX2.interactable = false;
    }
    void UpdateBoxes()
    {
        // Once the time away reaches the raw-material limit, the boxes show the stored state
        // instead of elapsed hours.
        bool areRawMaterialsFull = timeInSeconds >= RawMaterials.Instance.GetMaxOfflineTime();
        if (areRawMaterialsFull)
        {
            ShowFullBoxes(RawMaterials.Instance.GetState());
        }
        else
        {
            ShowBoxes(timeInSeconds / 3600f);
        }
    }
    void ShowAllBoxes()
    {
        for (int ii = 0; ii < offlineIncomePanelUI.boxes.Count; ++ii)
        {
            offlineIncomePanelUI.boxes[ii].Show(1);
        }
    }

    void ShowFullBoxes(RawMaterialBoxes state)
    {
        switch (state)
        {
            // State One fills no box here.
            case RawMaterialBoxes.One:
                break;
            case RawMaterialBoxes.Two:
                offlineIncomePanelUI.boxes[1].Show(1);
                break;
            case RawMaterialBoxes.All:
                ShowAllBoxes();
                break;
        }
    }
    void ShowBoxes(float number)
    {
        // Whole hours fill boxes completely and the fraction partly fills the next one; 9000 s is
        // 2.5 hours, so boxes 0 and 1 are full and box 2 is half full. The list needs at least
        // floor(number)+1 entries.
        int digit = Convert.ToInt32(Mathf.Floor(number));
        for (int ii = 0; ii < digit + 1; ++ii)
        {
            offlineIncomePanelUI.boxes[ii].Show(ii < digit ? 1 : number - digit);
        }
    }
}
