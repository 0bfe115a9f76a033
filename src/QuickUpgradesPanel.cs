/*
 * Builds and refreshes the research upgrades panel, one container per era from 1 to 10, each
 * filled with upgrade cards in a single running order. ShowPanel creates everything through the
 * panel manager's callback. It stores the UI root, the current era, the container of the era being
 * unlocked, and a queue of hidden later eras. Each card's buy handler calls back into these
 * fields, so buying enough upgrades to raise the era turns the locked container into a normal one
 * and reveals the next queued era. Every method here except ShowPanel relies on state that
 * ShowPanel sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class QuickUpgradesPanel : Singleton<QuickUpgradesPanel>
{
    /// <summary>
    /// Era value read when the panel opened and after each purchase; the value 10 means every era
    /// is unlocked.
    /// </summary>
    private int actualEra;
    private QuickUpgradePanelUI panelContainerRef;
    /// <summary>
    /// Container of the era currently being unlocked: green label showing the missing-upgrades
    /// count, with buy buttons hidden.
    /// </summary>
    private GameObject hotUpdateEra;
    private TextMeshProUGUI hotUpdateEraRef;
    /// <summary>
    /// Hidden eras after the locked one, in ascending order; ShowHiddenEraContainer always takes
    /// index 0 first.
    /// </summary>
    private List<GameObject> hotUpdateAllEra = new List<GameObject>();

    /// <summary>
    /// Scales the safe to 1.2 over 0.5s and back once, since two yoyo loops return it to its start.
    /// The IsTweening check stops repeated calls from stacking pulses.
    /// </summary>
    public void PulseSafe()
    {
        if (panelContainerRef != null && !DOTween.IsTweening(panelContainerRef.safe.transform, false))
            panelContainerRef.safe.transform.DOScale(1.2f, 0.5f).SetLoops(2, LoopType.Yoyo);
    }

    /// <summary>
    /// Throws if the panel has not been shown yet, because panelContainerRef is only assigned in
    /// ShowPanel's callback.
    /// </summary>
    public Transform GetSafeTransform()
    {
        return panelContainerRef.safe.transform;
    }

    public void UpdateSumOfUpgrades()
    {
        if (panelContainerRef == null || panelContainerRef.piggybankText == null)
            return;

        int reward = Singleton<QuickUpgrades>.Instance.GetCrystalsReward();
        // The piggybank button is disabled when there is no crystal reward to collect.
        panelContainerRef.piggybank.interactable = reward > 0;
        panelContainerRef.piggybankText.text = reward + " " + Sprites.crystalsSprite;
    }

    public void ShowPanel(bool prevPanel)
    {
        Singleton<PanelManager>.Instance.ShowPanel(transform.gameObject, "Badania", Background.Large, Panel.QuickUpgrades, prevPanel, Direction.Left,
            delegate(GameObject go)
            {
                actualEra = Singleton<QuickUpgrades>.Instance.GetEra();
                panelContainerRef = go.GetComponent<QuickUpgradePanelUI>();
                // All of the setup below runs only once the panel manager has instantiated the
                // panel, not when ShowPanel is called.
                StartCoroutine(Singleton<PanelManager>.Instance.SetScrollRect(Panel.QuickUpgrades, panelContainerRef.scrollRect, true, false));
                panelContainerRef.piggybank.onClick.AddListener(Singleton<PiggyBankPanel>.Instance.ShowPanel);
                UpdateSumOfUpgrades();
                // Running index into the upgrade data, shared across all eras so each slot gets
                // the next upgrade in sequence.
                int index = 0;
                hotUpdateAllEra.Clear();
                // When the era is 10, no container is locked or hidden and every buy button stays
                // visible.
                bool all = actualEra == 10;
                for (int i = 0; i < 10; ++i)
                {
                    bool isCurrentEra = i == actualEra && !all;
                    bool isCurrentOrLaterEra = i >= actualEra && !all;
                    int upForEra = Singleton<QuickUpgrades>.Instance.UpgradesInEra(i + 1);
                    // The container prefab is picked by how many upgrades the era has, so the
                    // number of card slots matches UpgradesInEra.
                    GameObject gameObject = Instantiate<GameObject>(panelContainerRef.GetEraContainer(upForEra), panelContainerRef.eraContainersParent.transform);
                    gameObject.gameObject.SetActive(true);
                    EraContainerUI component = gameObject.GetComponent<EraContainerUI>();
                    component.era.text = LocalizationManager.GetTextTranslation("Era") + " " + (i + 1);
                    for (int index2 = 0; index2 < component.upgrades.Count; ++index2)
                    {
                        QuickUpgradeData data = Singleton<QuickUpgrades>.Instance.GetUpgradeData(index);
                        // These three upgrade types are skipped and never get a card, so index
                        // advances past them without using up a slot.
                        while (data.type == QuickUpgradeType.RawMaterialPrices || data.type == QuickUpgradeType.StorehouseCapacity ||
                               data.type == QuickUpgradeType.FinalStandControlTime)
                        {
                            ++index;
                            data = Singleton<QuickUpgrades>.Instance.GetUpgradeData(index);
                        }
                        QuickUpgradeUI ui = component.upgrades[index2];
                        SetDataInQuickUpgradeDataContainer(data, ui);
                        ++index;
                    }
                    // Buy buttons show only for eras below actualEra. For example, with actualEra
                    // 3, eras 1–3 get buttons, era 4 is the locked one, and eras 5–10 are hidden.
                    UpdateButtonsInEraContainer(component, !isCurrentOrLaterEra);
                    if (isCurrentEra)
                    {
                        hotUpdateEra = gameObject;
                        hotUpdateEraRef = component.era;
                        hotUpdateEraRef.color = SharedData.GREEN;
                        // Replaces the era title of the locked container with the missing-upgrades
                        // message.
                        UpdateMissingUpgradesForNextEra();
                    }
                    else if (!all)
                    {
                        if (i > actualEra)
                        {
                            gameObject.gameObject.SetActive(false);
                            hotUpdateAllEra.Add(gameObject);
                        }
                    }
                }
                // Deactivates the template containers so only the instantiated copies stay
                // visible.
                panelContainerRef.eraContainer3UpgradesPrefab.SetActive(false);
                panelContainerRef.eraContainer4UpgradesPrefab.SetActive(false);
                panelContainerRef.eraContainer5UpgradesPrefab.SetActive(false);
                panelContainerRef.eraContainer6UpgradesPrefab.SetActive(false);
            }, null, null, null, Singleton<QuickUpgrades>.Instance.KillAllAnims, false, false, false, true);
    }

    private void UpdateLockedEraContainer()
    {
        if ((hotUpdateEra == null))
            return;

        EraContainerUI component = hotUpdateEra.GetComponent<EraContainerUI>();
        component.era.color = SharedData.NAVY_BLUE;
        // Restores the normal title. GetEra now returns the raised value, which equals this
        // container's era number.
        component.era.text =LocalizationManager.GetTextTranslation("Era") + " " + Singleton<QuickUpgrades>.Instance.GetEra();
        UpdateButtonsInEraContainer(component, true);
    }

    private void UpdateButtonsInEraContainer(EraContainerUI ui, bool value)
    {
        for (int index = 0; index < ui.upgrades.Count; ++index)
            ui.upgrades[index].buy.gameObject.SetActive(value);
    }

    private void ShowHiddenEraContainer()
    {
        if (hotUpdateAllEra.Count <= 0)
            return;

        hotUpdateEra = hotUpdateAllEra[0].gameObject;
        hotUpdateEraRef = hotUpdateEra.GetComponent<EraContainerUI>().era;
        hotUpdateEraRef.color = SharedData.GREEN;
        hotUpdateAllEra[0].gameObject.SetActive(true);
        hotUpdateAllEra.RemoveAt(0);
    }

    private void UpdateMissingUpgradesForNextEra()
    {
        if (Singleton<QuickUpgrades>.Instance.GetEra() == 10)
            return;
        if (hotUpdateEraRef != null)
            hotUpdateEraRef.text =
                LocalizationManager.GetTextTranslation("Kup jeszcze /1/ ulepszeń, aby odblokować kolejne")
                    .Replace("/1/", Singleton<QuickUpgrades>.Instance.missingUpgradesForNextEra.ToString());
    }

    /// <summary>
    /// The sprite lookup uses First, so a type with no matching entry in upgradeSprites throws.
    /// </summary>
    private void SetDataInQuickUpgradeDataContainer(QuickUpgradeData data, QuickUpgradeUI ui)
    {
        ui.title.text = data.GetTitle();
        ui.image.sprite = Singleton<QuickUpgrades>.Instance.upgradeSprites
            .First(sprite => sprite.upgrade == data.type).sprite;

        if (data.CanBuyLevel())
        {
            // Price is captured before buying, so the click handler charges the price shown on the
            // button.
            long price = data.GetPrice();
            bool isMoney = data.payButtonType == PayButtonType.Money;
            ui.buyText.text = "UPGRADE\n" + DisplayedAmount.GetDisplayedAmount(price) + " " +
                              (isMoney ? Sprites.moneySprite : Sprites.crystalsSprite);
            // Clears the earlier handler because this method runs again after every purchase, and
            // the handlers would otherwise stack.
            ui.buy.onClick.RemoveAllListeners();
            ui.buy.onClick.AddListener(delegate
            {
                Singleton<QuickUpgrades>.Instance.BuyLevel(data);
                if (Singleton<Testing>.Instance.shorterTime)
                    for (int index = 0; index < 4; index++)
                        Singleton<QuickUpgrades>.Instance.BuyLevel(data);
                Singleton<PaymentAnimation>.Instance.Show(price, isMoney ? Sprites.moneySprite : Sprites.crystalsSprite, true, 0f);
                if (isMoney)
                    Player.SubtractMoney(price);
                else
                    Player.SubtractCrystals(price);

                // Redraws the card with the new level's price and progress, and registers a fresh
                // handler.
                SetDataInQuickUpgradeDataContainer(data, ui);
                int era = Singleton<QuickUpgrades>.Instance.GetEra();
                // A purchase that raises the era unlocks the current locked container and, below
                // era 10, reveals the next hidden one.
                if (actualEra != era)
                {
                    actualEra = era;
                    UpdateLockedEraContainer();
                    if (era != 10)
                        ShowHiddenEraContainer();
                }
                UpdateMissingUpgradesForNextEra();
            });
            ui.buy.GetComponent<PayButton>().SetTypeAndPrice(isMoney ? PayButtonType.Money : PayButtonType.Crystals, price);
        }
        else
        {
            ui.buy.interactable = false;
            ui.buyText.text =LocalizationManager.GetTextTranslation("MAX");
            // At max level the button is disabled and loses its PayButton, so the price display is
            // no longer shown on it.
            Destroy(ui.buy.GetComponent<PayButton>());
        }
        ui.progress.value = data.GetProgress();
        // The progress bar's right end is shown only at max level.
        ui.progressRightEnd.SetActive(!data.CanBuyLevel());
        ui.progressDescription.text = data.GetProgressDescription();
    }
}
