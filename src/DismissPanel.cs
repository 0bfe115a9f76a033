/*
 * Shows a panel for dismissing one worker, either by paying three times their wages or by watching
 * an ad. ShowPanel stores the worker, and its build callback wires both buttons. Either path ends
 * in Dismiss, which closes the panel, removes the worker and refreshes the worker list.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using UnityEngine.Events;

public class DismissPanel : Singleton<DismissPanel>
{
    /// <summary>
    /// Set by ShowPanel and read later by Dismiss when a button fires.
    /// </summary>
    private Worker worker;

    private void Dismiss(int price = 0)
    {
        PanelManager.Instance.TryToClosePanel(Panel.Dismiss);
        HumanResources.Instance.DismissWorker(worker);
        PanelManager.Instance.TryToRefreshPanel(Panel.AllWorkers);
        // The ad path passes no price, so only paid dismissals deduct money.
        if (price > 0) { Player.SubtractMoney(price); }
    }

    private void Pay(int price)
    {
        Dismiss(price);
    }

    private void Advertisement()
    {
        Ads.Instance.ShowAd(() => { Dismiss(); AnalyticsEvents.EventsManagerMethods.OnAdWasWatched("Zakładka pracownicy - Zwolnij"); }, true);
    }

    public void ShowPanel(Worker woker)
    {
        worker = woker;
        PanelManager.Instance.ShowPanel(gameObject, "", Background.Small, Panel.Dismiss, false, null,
            gO =>
            {
                // Price is fixed when the panel is built; wages of 50 give 150.
                int price = worker.Wages() * 3;
                Button buttonPay = gO.transform.Find("Pay/Button").GetComponent<Button>(); buttonPay.onClick.AddListener(() => { Pay(price); });
                buttonPay.transform.Find("Text").GetComponent<TMP_Text>().text = price.ToString() + " " + Sprites.moneySprite;
                PayButton payButton = buttonPay.gameObject.AddComponent<PayButton>(); payButton.SetTypeAndPrice(PayButtonType.Money, price);

                gO.transform.Find("Advertisement/Button").GetComponent<Button>().onClick.AddListener(Advertisement);
            }, null, null, null, null, false, false, false, true
        );
    }
}
