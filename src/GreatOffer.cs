/*
 * Shows a one-time purchase offer once total play time reaches five hours, runs a two-hour
 * countdown from the first moment the button is visible, and hides the button when that window
 * closes or every box has been bought. Start loads the saved offer state and starts a coroutine
 * that rechecks once per second; the first display time is saved so the countdown continues across
 * sessions. Buy grants the rewards and hides the button.
 */
using System;
using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class GreatOffer : Singleton<GreatOffer>
{
    [SerializeField] private Button panelButton;
    [SerializeField] private GameObject percent;
    [SerializeField] private TextMeshProUGUI duration;
    
    private const float OfferDurationFromTimePlayedInHours = 5;
    private const float OfferDurationFromActivationInHours = 2;
    private readonly WaitForSeconds _delay = new WaitForSeconds(1);
    private double _timePlayed;
    private double _bonus = 4;
    private const long Crystals = 12000;
    private const float IdleScaleOfTheButton = 1.25f;
    private const float IdleScaleTimeOfTheButton = 1;
    private GreatOfferData _data;

    private void Start()
    {
        _data = Singleton<Player>.Instance.greatOfferData;
        StartCoroutine(UpdateButton());
        // A loop count of -1 with Yoyo pulses the percent badge between its scale and 1.25 every
        // second, indefinitely.
        percent.transform.DOScale(new Vector3(IdleScaleOfTheButton, IdleScaleOfTheButton), IdleScaleTimeOfTheButton)
            .SetLoops(-1, LoopType.Yoyo)
            .SetEase(Ease.Linear);
    }

    public void Buy(Product product)
    {
        Player.AddCrystals(Crystals, AnalyticsEvents.SourceOfCrystalEarnings.GreatOffer                         );
        Singleton<EarningsAnimatorManager>.Instance.PlayCurrencyEarnAnimation(Crystals, PositionsConverter.GetMousePosition(), CurrencyAnimType.Crystals, CanvasType.AboveUI);
        Singleton<RawMaterials>           .Instance.BuyAllBoxes              (product                                                       );
        Singleton<Bonuses> .Instance.   AddBonusToEarningsTime       (                                                   _bonus);
        panelButton.gameObject.SetActive(false);
    }

    private IEnumerator UpdateButton()
    {
        // CanShowButton overwrites this with hours on every pass, so the five-hour comparison
        // there decides visibility.
        _timePlayed = SaveGame.GetTimePlayed(default(DateTime)).TotalMinutes;

        // Once either condition holds, the loop stops for this session and the button stays
        // hidden.
        while (!OfferWasShownForTooLongTime() && !Singleton<RawMaterials>.Instance.AllBoxesWereBought())
        {
            panelButton.gameObject.SetActive(CanShowButton());

            // Using activeInHierarchy means the start time is only stamped when the button is
            // really visible, not merely enabled.
            if (panelButton.gameObject.activeInHierarchy && !_data.offerWasShownBefore)
            {
                _data.offerWasShownBefore = true;
                _data.offerWasAvailable = Player.DateTimeUtcNow();
                Save();
            }

            if (_data.offerWasShownBefore)
            {
                // Remaining seconds = first shown + 2 h − now; shown at 10:00 and now 11:15 gives
                // 2700.
                duration.text = DisplayedLeftTime.WithoutSquareBrackets(
                    (float)(_data.offerWasAvailable.AddHours(OfferDurationFromActivationInHours) - Player.DateTimeUtcNow()).TotalSeconds);
            }

            yield return _delay;
        }

        panelButton.gameObject.SetActive(false);
    }

    private bool CanShowButton()
    {
        _timePlayed = SaveGame.GetTimePlayed(default(DateTime)).TotalHours;
        return !Singleton<RawMaterials>.Instance.AllBoxesWereBought()
               && _timePlayed >= OfferDurationFromTimePlayedInHours
               && !OfferWasShownForTooLongTime();
    }

    private bool OfferWasShownForTooLongTime()
    {
        // Returns false until the offer is first shown, so play time alone gates the first
        // appearance.
        return _data.offerWasShownBefore
               && Player.DateTimeUtcNow() >= _data.offerWasAvailable.AddHours(OfferDurationFromActivationInHours);
    }

    private void Save()
    {
        Singleton<Player>.Instance.SaveGreatOffer(_data);
    }
}
