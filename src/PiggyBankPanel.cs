/*
 * Shows the piggy bank panel through PanelManager and, once it is built, fills in the crystal
 * reward and wires up its purchase button. When a purchase completes, the reward is read again,
 * credited with an animation, and the collected total is reset. Then the panel closes.
 */
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class PiggyBankPanel : Singleton<PiggyBankPanel>
{
    public void ShowPanel()
    {
        Singleton<PanelManager>.Instance.ShowPanel(base.gameObject, string.Empty, Background.SmallMoreRectangular, Panel.PiggyBank, true, Direction.Right, obj =>
        {
            var panel = obj.GetComponent<PiggyBankPanelUI>();
            var count = Singleton<QuickUpgrades>.Instance.GetCrystalsReward();
            panel.amountOfCrystals.text =  $"{count} " + Sprites.crystalsSprite;
            // The buy button stays disabled until BuyingCrystalsPanel reports that it is
            // initialized.
            panel.buy.GetComponent<Button>().interactable = Singleton<BuyingCrystalsPanel>.Instance.IsInitialized();

            panel.buy.onPurchaseComplete.AddListener(GetPiggyBankCrystals);
        }, null, null, null, null, false, false, false, true);
    }

    private void GetPiggyBankCrystals(Product product)
    {
        // The reward is read again here rather than reused from the panel text, so it reflects the
        // total at purchase time.
        var count = Singleton<QuickUpgrades>.Instance.GetCrystalsReward();
        Player.AddCrystals(count, AnalyticsEvents.SourceOfCrystalEarnings.Bought);
        Singleton<EarningsAnimatorManager>.Instance.PlayCurrencyEarnAnimation(count, PositionsConverter.GetMousePosition(), CurrencyAnimType.Crystals, CanvasType.AboveUI);
        // The reset happens after the reward is credited, so count still holds the total from
        // before the reset.
        Singleton<QuickUpgrades>.Instance.ResetPiggyBankCollectedCrystals();
        Singleton<PanelManager>.Instance.TryToClosePanel(Panel.PiggyBank);
        Singleton<QuickUpgradesPanel>.Instance.UpdateSumOfUpgrades();
        AnalyticsEvents.EventsManagerMethods.OnPiggyBankCrystalsWereBought(count);
    }
}
