/*
 * Shows a one-time offer per offerID, storing its state in PlayerPrefs. Init builds per-offer keys
 * and hides the offer if it was already claimed. Otherwise it keeps the first show time passed in
 * and, once that time has passed, schedules the offer to appear after timeToShow seconds. Clicking
 * opens the link, grants 50 crystals and saves the claim, so later Init calls hide it.
 */
using UnityEngine;

public class NewGameOffer : MonoBehaviour
{
    private const int addedLenght = 50;

    // ID and hyperlink are setted in editor window
    public string offerID;
    public string offerHyperLink;

    private bool claimed;
    private string claimedKey;
    private string showDateTimeKey;

    private float timeToShow = 120f;

    public void Init(System.DateTime _showDateTime)
    {
        // Keys are built from offerID, so each offer has its own entries; ClickOnOffer needs Init
        // to have run first so that claimedKey is set.
        claimedKey = offerID + "claimed";
        showDateTimeKey = offerID + "showDateTime";

        if (PlayerPrefs.HasKey(claimedKey))
        {
            claimed = PlayerPrefs.GetInt(claimedKey) == 1;

            if (claimed == true)
            {
                Hide();
                return;
            }
        }

        if (PlayerPrefs.HasKey(showDateTimeKey))
        {
            // A stored time overrides the argument, so the first date saved is kept across
            // sessions.
            _showDateTime = System.DateTime.FromBinary(System.Convert.ToInt64(PlayerPrefs.GetString(showDateTimeKey)));
        }
        else
        {
            PlayerPrefs.SetString(showDateTimeKey, _showDateTime.ToBinary().ToString());
        }

        if (_showDateTime <= System.DateTime.Now)
        {
            Singleton<Invoker>.Instance.ShowMethodAfterDelay(ShowOffer, timeToShow);
        }
    }

    private void ShowOffer()
    {
        OurNewGamesOffer.ShowGameOffer(offerID);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void ClickOnOffer()
    {
        if (!claimed)
        {
            Application.OpenURL(offerHyperLink);
            Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
            Player.AddCrystals(50, AnalyticsEvents.SourceOfCrystalEarnings.DownloadOurGame);
            Singleton<EarningsAnimatorManager>.Instance.PlayCurrencyEarnAnimation(50, PositionsConverter.GetMousePosition(),
                                CurrencyAnimType.Crystals, CanvasType.AboveUI);
            claimed = true;
            PlayerPrefs.SetInt(claimedKey, 1);
            Hide();
        }
    }
}
