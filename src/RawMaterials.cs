/*
 * Tracks whether the player owns one, two or all raw-material boxes, and turns that into the cap
 * on offline earning time shown in a panel. ShowPanel builds the panel through PanelManager and
 * wires the buy button that fits the current state: an in-game money purchase for the second box,
 * or a store product for the rest. Each purchase writes the new state into the player's
 * raw-materials data, saves it through Player and animates the newly unlocked boxes. Start must
 * run before ShowPanel or the getters, since they read the data it fetches from Player.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;
using I2.Loc;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Purchasing;

public class RawMaterials : Singleton<RawMaterials> {

    public const int maxBoxes = 10;

    int maxLevel = 1;

    RawMaterialsPanelUI panelUI = null;

    RawMaterialsData rawMaterialsData = null;

    List<int> levels = new List<int>();
    /// <summary>
    /// One shared delay, so each unlocked box starts its pulse a quarter second after the one
    /// before.
    /// </summary>
    readonly WaitForSeconds boxWait = new WaitForSeconds (0.25f);

    const int priceOfSecondBox = 5000;
    const int hoursForTwoBoxesState = 10;

    const float scaleStableState = 0.5f;    // 1/2
    /// <summary>
    /// Peak scale of the unlock pulse; the yoyo tween grows a box to this and back.
    /// </summary>
    const float scaleMaxState = 1.25f;      // 5/4

 
    /// <summary>
    /// Puts the panel in its final state. Without animation every box is shown at once; with
    /// animation the caller runs AnimateBoxes instead. The cap text gets hoursForTwoBoxesState,
    /// which is 10 and matches the All case in GetMaxOfflineTimeInHours.
    /// </summary>
    void AllBoxesState(bool animation) {

        if (animation == false) {
            ShowAllBoxes();
        }

        SetMaxAwayTime(panelUI.maxAwayTime, hoursForTwoBoxesState);

        panelUI.arrows.SetActive(false);
        panelUI.buySecondBoxButton.gameObject.SetActive(false);
    }


    public void BuyAllBoxes(Product product) {

        // The state is changed and saved before the visibility check, so a purchase finished while
        // the panel is hidden still persists; only the UI work is skipped.
        rawMaterialsData.rawMaterialBoxes = RawMaterialBoxes.All;

        Save();

        if (Singleton<PanelManager>.Instance.IsPanelVisible(Panel.RawMaterials) == false) {
            return;
        }

        Singleton<ShowHideGameObject>.Instance.HideGameObject(panelUI.buyAllBoxesButton.gameObject);

        AllBoxesState(true);

        // Animates box indices 2 through 9, the ones beyond the first two.
        StartCoroutine(AnimateBoxes(2, maxBoxes));

        Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.Scientists);  
    }


    void Start() {
        rawMaterialsData = Player.Instance.rawMaterialsData;
    }


    void ShowAllBoxes() {
        for (int i = 0; i < panelUI.boxes.Count; ++i) {
            panelUI.boxes[i].Show(1.0f);
        }
    }


    public int GetMaxOfflineTime() {
        
        int oneHour = 3600;

        // Returns seconds: One gives 3600, Two gives 7200 and All gives 36000. Any other value
        // gives 0.
        switch(rawMaterialsData.rawMaterialBoxes) {
            case RawMaterialBoxes.One: {
                return oneHour;
            }
            case RawMaterialBoxes.Two: {
                return oneHour * 2;
            }
            case RawMaterialBoxes.All: {
                return oneHour * 10;
            }
            default: {
                return 0;
            }
        }
    }



    /// <summary>
    /// Hour version of GetMaxOfflineTime; the two switches must stay in step.
    /// </summary>
    public int GetMaxOfflineTimeInHours() {
        
        switch(rawMaterialsData.rawMaterialBoxes) {
            case RawMaterialBoxes.One: {
                return 1;
            }
            case RawMaterialBoxes.Two: {
                return 2;
            }
            case RawMaterialBoxes.All: {
                return 10;
            }
            default: {
                return 0;
            }
        }
    }


    /// <summary>
    /// Wired as the click listener in ShowPanel only when the state is One.
    /// </summary>
    void BuySecondBox() {
        Player.SubtractMoney(priceOfSecondBox);

        rawMaterialsData.rawMaterialBoxes = RawMaterialBoxes.Two;
        
        Save();

        Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.RawMaterials);
        Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.Scientists);

        // Animates only index 1, the second box.
        StartCoroutine(AnimateBoxes(1, 2));
        AnalyticsEvents.EventsManagerMethods.OnSecondBoxWasBought();   
    }


    void SetMaxAwayTime(TextMeshProUGUI field, int time) {
        // The translated key is followed by the hours in the shared light green; for example, 2
        // ends in "<color=...>2h</color>".
        field.text = LocalizationManager.GetTextTranslation("Maksymalny czas zarobku offline:") + " <color=" + SharedData.lightGreen + ">" + time + "h</color>";
    }


    public void ShowPanel(bool animation, bool instant = false) {

        // The callback gets the created panel and caches its UI component in panelUI, which the
        // other UI methods use. It then sets up the controls for the current state.
        Singleton<PanelManager>.Instance.ShowPanel(gameObject, "Przychód offline", Background.Large, Panel.RawMaterials, animation, Direction.Right, panel => {

            panelUI = panel.GetComponent<RawMaterialsPanelUI>();

            switch (rawMaterialsData.rawMaterialBoxes) {
                case RawMaterialBoxes.One: {
                    SetMaxAwayTime(panelUI.maxAwayTime, 1);
                    panelUI.buySecondBoxButton.GetComponent<PayButton>().SetTypeAndPrice(PayButtonType.Money, priceOfSecondBox);
                    panelUI.buySecondBoxButton.onClick.AddListener(BuySecondBox);
                    break;
                }
                case RawMaterialBoxes.Two: {
                    panelUI.boxes[1].Show(1.0f);
                    SetMaxAwayTime(panelUI.maxAwayTime, 2);
                    panelUI.buySecondBoxButton.gameObject.SetActive(false);
                    panelUI.buyAllBoxesButton.gameObject.SetActive(true);
                    panelUI.buyAllBoxesButton.onPurchaseComplete.AddListener(BuyAllBoxes);
                    // The store button can only be clicked once the crystal-buying panel reports
                    // that it is initialized.
                    panelUI.buyAllBoxesButton.GetComponent<Button>().interactable = Singleton<BuyingCrystalsPanel>.Instance.IsInitialized();
                    break;
                }
                case RawMaterialBoxes.All: {
                    AllBoxesState(false);
                    break;
                }
            }
        }, OnPanelClose, null, null, null, false, false, instant, animation);
    }


    void OnPanelClose(GameObject panel) {
        Singleton<PanelManager>.Instance.TryToClosePanel(Panel.RawMaterials);
        // After closing, the panel is built again without animation.
        ShowPanel(false, false);
    }


    public bool ShouldResetData() {
        // True for every state except All.
        return !(rawMaterialsData.rawMaterialBoxes == RawMaterialBoxes.All);
    }


    public RawMaterialBoxes GetState() {
        return rawMaterialsData.rawMaterialBoxes;
    }


    public bool AllBoxesWereBought() {
        return rawMaterialsData.rawMaterialBoxes == RawMaterialBoxes.All;
    }


    void Save() {
        Player.Instance.SaveRawMaterials(rawMaterialsData);
    }


    IEnumerator AnimateBoxes(int oldState, int newState) {

        // Shows boxes from index oldState up to newState - 1, so (1, 2) animates just the second
        // box. Two yoyo loops bring each box back to its starting scale.
        int minState = oldState;

        for (int i = minState; i < newState; ++i) {
            panelUI.boxes[i].transform.DOScale(new Vector3(scaleMaxState, scaleMaxState), 0.5f).SetLoops(2, LoopType.Yoyo).SetEase(Ease.Linear);
            panelUI.boxes[i].Show(1.0f);

            yield return boxWait;
        }
    }
}
