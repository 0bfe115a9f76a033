/*
 * Builds the scientists panel through PanelManager and fills it from Scientists and RawMaterials.
 * It wires the hire and reduce-time buttons: each handler applies its action, refreshes the panel,
 * then subtracts the price captured when the panel was built. The panel's car-progress slider and
 * text are kept in fields so UpdateUnlockingCarProgress can write into them after the panel
 * exists. A coroutine copies the points-creation progress into a slider every frame while the
 * panel is visible and unlocking is in progress.
 */
using System;
using System.Collections;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ScientistsPanel : Singleton<ScientistsPanel>
{
    /// <summary>
    /// Assigned from the most recently built panel UI at the end of the populate callback, not set
    /// in the inspector.
    /// </summary>
    [HideInInspector] public TextMeshProUGUI pointsAdded;
    [HideInInspector] public CanvasGroup pointsAddingAnimation;
    /// <summary>
    /// Stays null until a panel has been built, and UpdateUnlockingCarProgress does nothing while
    /// it is null.
    /// </summary>
    private Slider unlockingCarProgress = null;
    private TextMeshProUGUI pointsLeftToUnlockCarText = null;

    public void ShowPanel()
    {
        ShowPanel(true);
    }

    public void ShowPanel(bool animation)
    {
        // The first delegate populates the new panel object; the second rebuilds it by closing the
        // panel and showing it again without animation.
        PanelManager.Instance.ShowPanel(gameObject, "Naukowcy"
            , Background.Large, Panel.Scientists, animation, Direction.Left, delegate (GameObject panel)
            {
                ScientistsPanelUI panelUI = panel.GetComponent<ScientistsPanelUI>();

                panelUI.numberOfScientists.text = Scientists.Instance.data.numberOfScientists.ToString();
                // The hire handler subtracts this captured value after HireScientist and the
                // refresh run, so the charge is the price that was displayed.
                var hireScientistPrice = Scientists.Instance.GetHireScientistPrice();
                panelUI.hireScientistPrice.text = DisplayedAmount.GetDisplayedAmount(hireScientistPrice) + " " + Sprites.moneySprite;
                panelUI.hireScientist.GetComponent<PayButton>().SetTypeAndPrice(PayButtonType.Money, hireScientistPrice);
                panelUI.hireScientist.onClick.AddListener(delegate
                {
                    Scientists.Instance.HireScientist();
                    PanelManager.Instance.TryToRefreshPanel(Panel.Scientists);
                    Player.SubtractMoney(hireScientistPrice);
                });

                // Once time can no longer be reduced, the button shows the translated MAX text and
                // is disabled instead of getting a listener.
                if (Scientists.Instance.CanReduceTime())
                {
                    var reduceTimePrice = Scientists.Instance.GetReduceTimePrice();
                    panelUI.reduceTimePrice.text = DisplayedAmount.GetDisplayedAmount(reduceTimePrice) + " " + Sprites.crystalsSprite;
                    panelUI.reduceTime.GetComponent<PayButton>().SetTypeAndPrice(PayButtonType.Crystals, reduceTimePrice);
                    panelUI.reduceTime.onClick.AddListener(delegate
                    {
                        Scientists.Instance.ReduceTime();
                        PanelManager.Instance.TryToRefreshPanel(Panel.Scientists);
                        Player.SubtractCrystals(reduceTimePrice);
                    });
                }
                else
                {
                    panelUI.reduceTimePrice.text = LocalizationManager.GetTextTranslation("MAX");
                    panelUI.reduceTime.interactable = false;
                }

                // With the "#.0" format, a time of 2.5 shows as "2.5s" and a time of 0.5 shows as
                // ".5s", because "#" drops a leading zero.
                panelUI.speed.text = LocalizationManager.GetTextTranslation("Szybkość") + ": <color=" + SharedData.lightGreen + ">" 
                    + Scientists.Instance.GetPointsAdded() + Sprites.navyBlueBottleSprite + "/ " 
                    + Scientists.Instance.data.time.ToString("#.0") + "s</color>";

                // The coroutine runs on this singleton and ends by itself when the panel closes or
                // unlocking stops.
                StartCoroutine(UpdateAddingPointsProgress(panelUI.creationOfPointsProgress));

                panelUI.maxOfflineTime.text = LocalizationManager.GetTextTranslation("Maksymalny czas offline")
                    + " " + RawMaterials.Instance.GetMaxOfflineTimeInHours() + "h";

                // The buy-boxes button is hidden once every box has been bought.
                panelUI.buyBoxes.gameObject.SetActive(!RawMaterials.Instance.AllBoxesWereBought());
                panelUI.buyBoxes.onClick.AddListener(delegate {
                    RawMaterials.Instance.ShowPanel(true, false);
                });

                panelUI.unlockingCar.text = LocalizationManager.GetTextTranslation("Odblokowywanie samochodu:") + " "
                    + Scientists.Instance.GetCarName();

                // These fields are set before UpdateProgressInScientistsPanel is called, so
                // progress written during that call reaches this panel's slider and text.
                this.unlockingCarProgress = panelUI.unlockingCarProgress;
                this.pointsLeftToUnlockCarText = panelUI.pointsLeftToUnlockCar;
                Scientists.Instance.UpdateProgressInScientistsPanel();
                panelUI.car.sprite = Scientists.Instance.GetCarSprite();

                // When no car is being unlocked, the progress widgets and the car background are
                // hidden.
                if (!Scientists.Instance.data.unlockingIsInProgress)
                {
                    OnCarCantBeDeveloped(panelUI);
                }

                panelUI.productionPanel.onClick.AddListener(delegate {
                    PanelManager.Instance.TryToClosePanel(Panel.Scientists);
                    ProductionPanel.Instance.ShowAllCarsPanel(true);
                });

                this.pointsAdded = panelUI.pointsAdded;
                this.pointsAddingAnimation = panelUI.pointsAddingAnimation;
            }, delegate {
                PanelManager.Instance.TryToClosePanel(Panel.Scientists);
                ShowPanel(false);
            }, null, null, null, false, false, false, true);
    }

    private void OnCarCantBeDeveloped(ScientistsPanelUI panelUI)
    {
        panelUI.creationOfPointsProgress.gameObject.SetActive(false);
        panelUI.unlockingCar.text = string.Empty;
        panelUI.unlockingCarProgress.gameObject.SetActive(false);
        panelUI.backgroundCar.SetActive(false);
    }

    /// <summary>
    /// Updates are ignored until a panel has been built. The white bottle sprite tag is swapped for
    /// the navy-blue one used on this panel.
    /// </summary>
    public void UpdateUnlockingCarProgress(float progress, string pointsLeftToUnlockCar)
    {
        if (this.unlockingCarProgress != null)
        {
            this.unlockingCarProgress.value = progress;
            this.pointsLeftToUnlockCarText.text = pointsLeftToUnlockCar.Replace(Sprites.whiteBottleSprite, Sprites.navyBlueBottleSprite);
        }
    }

    private IEnumerator UpdateAddingPointsProgress(Slider slider)
    {
        // The check runs every frame, and the slider keeps its last value after the loop exits.
        while (PanelManager.Instance.IsPanelVisible(Panel.Scientists) && Scientists.Instance.data.unlockingIsInProgress)
        {
            slider.value = Scientists.Instance.GetAddingPointsProgress();
            yield return null;
        }
    }
}
