/*
 * Builds and runs the recruitment panel. ShowPanel gives PanelManager three callbacks. The open
 * callback sets the title, wires the ad and crystal buttons that replace the offered workers,
 * starts the countdown and fills one slot per child of "Workers". The refresh callback refills the
 * slots from HumanResources and plays the replace animation. The close callback hides the tutorial
 * step and reopens the all-workers panel. replaceWorkersAnimation is only assigned in the open
 * callback, so PlayReplaceWorkersAnimation depends on that callback having run first.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System.Collections;
using UnityEngine.UI;
using System;

public class RecruitmentDepartmentPanel : Singleton<RecruitmentDepartmentPanel>
{
    /// <summary>
    /// Assigned from the panel's root Animator each time the open callback runs; it is null until
    /// then.
    /// </summary>
    [HideInInspector]
    public Animator replaceWorkersAnimation;

    [HideInInspector]
    public int workers = 4;

    /// <summary>
    /// Seconds until the offers refresh, read from the stored UTC deadline. If 90 seconds remain,
    /// this returns 90. Once the deadline has passed, the result is negative.
    /// </summary>
    float TimeLeftToRefreshListOfWorkers ()
    {
        return (float)(HumanResources.data.timeWhenNewWorkerOffersWillAppear - DateTime.UtcNow).TotalSeconds;
    }

    public void ShowPanel (List<Worker> workersToShow)
    {
        Singleton<PanelManager>.Instance.ShowPanel(gameObject, "Dział zatrudnienia", Background.Black, Panel.RecruitmentDepartment, false, null, (parentOfPanel) =>
        {
            string standName = Singleton<HumanResources>.Instance.selectedStandName;

            // The title's translation key is the stand name with "Stanowisko - " put in front,
            // except when the name equals "Konserwator", which is translated as it is.
            parentOfPanel.transform.Find("Title").GetComponent<TextMeshProUGUI>().text = I2.Loc.LocalizationManager.GetTextTranslation((standName != "Konserwator" ? "Stanowisko - " : string.Empty) + standName);

            replaceWorkersAnimation = parentOfPanel.GetComponent<Animator>();

            parentOfPanel.transform.Find("Replace workers advertisement").GetComponent<Button>().onClick.AddListener(() => Singleton<Ads>.Instance.ShowAd(() =>
            {
                Singleton<HumanResources>.Instance.ReplaceWorkersAdvertisement();
                AnalyticsEvents.EventsManagerMethods.OnAdWasWatched(" Zakładka pracownicy - Odśwież pracowników dostępnych do zatrudnienia");
            }, true));

            Button buttonForBuyWorkers = parentOfPanel.transform.Find("Replace workers currency").GetComponent<Button>();
            buttonForBuyWorkers.onClick.AddListener(() => Singleton<HumanResources>.Instance.ReplaceWorkersCrystals());

            // The PayButton on the replace button is given the crystal price for replacing
            // workers, and the same price is shown on the label.
            PayButton moneyPackGemsButton = buttonForBuyWorkers.gameObject.AddComponent<PayButton>();

            moneyPackGemsButton.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = Singleton<HumanResources>.Instance.replaceWorkersPriceInCrystals.ToString() + " " + Sprites.crystalsSprite;
            moneyPackGemsButton.SetTypeAndPrice(PayButtonType.Crystals, Singleton<HumanResources>.Instance.replaceWorkersPriceInCrystals);

            TextMeshProUGUI text = parentOfPanel.transform.Find("Employee list will be refreshed in").GetComponent<TextMeshProUGUI>();

            // The countdown runs on this component and ends once the label is destroyed.
            StartCoroutine(UpdateNewWorkersInformation(text));

            WorkerInformationInPanel(workersToShow, parentOfPanel);

            Singleton<Tutorial>.Instance.TryToShow(TutorialStep.SelectingWorker, null, 0f);

        }, (parentOfPanel) =>
        {
            // Reads the stand's current workers instead of workersToShow, because a replacement
            // may have changed the offers since the panel opened.
            WorkerInformationInPanel(Singleton<HumanResources>.Instance.GetWorkersForStand(), parentOfPanel);
            StartCoroutine(PlayReplaceWorkersAnimation());
        }, null, null, () =>
        {
            Singleton<Tutorial>.Instance.TryToHide(TutorialStep.SelectingWorker);
            Singleton<AllWorkersPanel>.Instance.ShowPanel(false);
        }, false, false, false, true);
    }

    /// <summary>
    /// Slots are matched to workers by sibling index. workersForStand must hold at least as many
    /// entries as "Workers" has children, or indexing throws ArgumentOutOfRangeException.
    /// </summary>
    void WorkerInformationInPanel (List<Worker> workersForStand, GameObject parentOfPanel)
    {
        foreach (Transform workerPanel in parentOfPanel.transform.Find("Workers"))
        {
            int workerID = workerPanel.GetSiblingIndex();

            workerPanel.transform.Find("Image/Worker image").GetComponent<Image>().sprite = Singleton<HumanResources>.Instance.GetWorkerSprite(workersForStand[workerID]);
            
            GameObject informations = workerPanel.transform.Find("Information").gameObject;

            informations.transform.Find("Worker name").GetComponent<Text>().text = workersForStand[workerID].name;
            informations.transform.Find("Available training").GetComponent<Text>().text = Singleton<HumanResources>.Instance.GetTrainingInformation(workersForStand[workerID]);
            informations.transform.Find("Perk").GetComponent<TextMeshProUGUI>().text = Singleton<HumanResources>.Instance.GetPerkInformation(workersForStand[workerID]);
            informations.transform.Find("Wages").GetComponent<TextMeshProUGUI>().text = Singleton<HumanResources>.Instance.GetWagesInformation(workersForStand[workerID], true);

            Button buttonEmploy = workerPanel.transform.Find("Employ").gameObject.GetComponent<Button>();
            // Refresh calls this method again on the same buttons, so old listeners are removed
            // before the new hire handler is added. Each handler captures its own workerID.
            buttonEmploy.onClick.RemoveAllListeners();

            buttonEmploy.onClick.AddListener(() =>
            {
                Singleton<HumanResources>.Instance.EmployWorker(workersForStand[workerID]);
                Singleton<PanelManager>.Instance.TryToClosePanel(Panel.RecruitmentDepartment);
            });

            // Only workers hired with crystals get the price label and a PayButton. An existing
            // PayButton is reused so a refresh does not add a second one. For other workers the
            // button text is left as it was.
            if (workersForStand[workerID].hiredByPayingCrystals)
            {
                buttonEmploy.transform.Find("Text").GetComponent<TextMeshProUGUI>().text =  I2.Loc.LocalizationManager.GetTextTranslation("Zatrudnij") + " " + Singleton<HumanResources>.Instance.hiringWorkerPriceInCrystals + " " +  Sprites.crystalsSprite;

                PayButton payButton = buttonEmploy.GetComponent<PayButton>();
                if (payButton == null)
                    payButton = buttonEmploy.gameObject.AddComponent<PayButton>();
                
                payButton.SetTypeAndPrice (PayButtonType.Crystals, Singleton<HumanResources>.Instance.hiringWorkerPriceInCrystals);
            }
        }
    }

    /// <summary>
    /// Sets the bool for half a second and then clears it, so the animator sees a short pulse.
    /// </summary>
    public IEnumerator PlayReplaceWorkersAnimation ()
    {
        string parameter = "Replace workers";

        replaceWorkersAnimation.SetBool (parameter, true);
        
        yield return new WaitForSeconds(0.5f);
        
        replaceWorkersAnimation.SetBool(parameter, false);
    }

    /// <summary>
    /// Starts HumanResources.ReplaceWorkers with the current seconds left. After that, the label is
    /// rewritten every updateUIFrequency seconds.
    /// </summary>
    IEnumerator UpdateNewWorkersInformation(TextMeshProUGUI text)
    {
        StartCoroutine(Singleton<HumanResources>.Instance.ReplaceWorkers (TimeLeftToRefreshListOfWorkers ()));

        string translation = I2.Loc.LocalizationManager.GetTextTranslation("Lista pracowników zostanie odświeżona za:");

        // Unity's overloaded equality makes a destroyed label compare equal to null, so the loop
        // ends when the panel is destroyed.
        while (text != null)
        {
            text.text = translation + " " + DisplayedLeftTime.WithoutSquareBrackets (TimeLeftToRefreshListOfWorkers ());
            
            yield return new WaitForSeconds (Singleton<HumanResources>.Instance.updateUIFrequency);
        }
    }
}
