/*
 * Runs a one-step-at-a-time tutorial in which each step is shown at most once, recorded in the
 * player's tutorial data and saved when hidden, and nothing more is shown once the player skips.
 * Start builds the table of step messages and tries the first step one frame later. Other code
 * calls TryToShow when a step's trigger happens and TryToHide when it is done. Showing a step
 * spawns a pointing-hand animation and, for steps with text, a delayed assistant bubble. Every
 * spawned object goes into one list that hiding destroys. UpdateButtons greys out and locks a
 * configured set of buttons during the early steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Tutorial : Singleton<Tutorial>
{
    /// <summary>
    /// Filled once in Start; TryToShow looks a step up here by its name.
    /// </summary>
    private List<TutorialMessageData> availableMessages;
    /// <summary>
    /// Persisted progress shared with Player: the skip flag and the steps already shown.
    /// </summary>
    private TutorialData data;
    public GameObject containerForSpriteRendererAnimation;
    /// <summary>
    /// Everything spawned for the current step (hands, assistant, parking flash); TryToHide
    /// destroys and clears them together.
    /// </summary>
    private List<GameObject> currentTutorialAnimations = new List<GameObject>();
    /// <summary>
    /// Tint for locked buttons and images; defaultColor below restores them.
    /// </summary>
    private readonly Color darkerColor = new Color(0.8f, 0.8f, 0.8f);
    private readonly Color defaultColor = new Color(1, 1, 1);
    /// <summary>
    /// The first (disabledButtons.Count - disabledButtonImages.Count) buttons get their own Image
    /// recoloured; the rest only toggle interactable. With 5 buttons and 2 images, buttons 1 to 3
    /// are recoloured, 4 and 5 are not, and the 2 images are tinted separately.
    /// </summary>
    public List<Button> disabledButtons;
    public List<Image> disabledButtonImages;
    public GameObject skipButton;
    /// <summary>
    /// True while a step with text is on screen; cleared on hide.
    /// </summary>
    [HideInInspector] public bool assistantIsVisible = false;
    /// <summary>
    /// Allows one step at a time: a TryToShow call while this is true is dropped, not queued.
    /// </summary>
    private bool tutorialIsShowed = false;
    /// <summary>
    /// Stays set after hiding; TryToHide compares step names against it.
    /// </summary>
    private TutorialMessageData currentTutorialMessage;
    /// <summary>
    /// The early return lets TryToShow call Start directly when it runs before Unity's own Start,
    /// without building the table twice.
    /// </summary>
    private void Start()
    {
        if (data != null)
            return;

        data = Player.Instance.tutorialData;
        availableMessages = new List<TutorialMessageData>();

        // An empty message means no assistant bubble, only the hand animation.
        availableMessages.Add(new TutorialMessageData
        (TutorialStep.EnteringNick, String.Empty, AdditionalAnimationType.SpriteRenderer));

        availableMessages.Add(new TutorialMessageData
        (TutorialStep.BuildButton, String.Empty, AdditionalAnimationType.Image));

        availableMessages.Add(new TutorialMessageData
        (TutorialStep.BuildingOfStand1,
            "Brawo! \n Wybudowałeś swoje pierwsze stanowisko. Aktualnie nie ma surowców w magazynie. \n Kliknij w guzik, aby w szybki sposób uzupełnić ten surowiec.",
            AdditionalAnimationType.SpriteRenderer));

        availableMessages.Add(new TutorialMessageData
        (TutorialStep.RawMaterialAtStand, "Aktualnie nie posiadasz pracowników",
            AdditionalAnimationType.SpriteRenderer));

        availableMessages.Add(new TutorialMessageData
        (TutorialStep.StandFinishedProduction,
            "Brawo! \n Wyprodukowałeś pierwszy podzespół. Zaraz po zjechaniu z linii produkcyjnej zostanie on sprzedany. Na parking będą wjeżdżać tylko w pełni wyprodukowane samochody. \n Kontynuuj budowę podzespołów, aby zarobić na kolejne stanowisko.",
            AdditionalAnimationType.Null));

        availableMessages.Add(new TutorialMessageData
        (TutorialStep.BuildingOfStand2,
            "Każde stanowisko ma indywidualny surowiec, który jest potrzebny do rozwinięcia półproduktu - pamiętaj, aby nigdy ich nie zabrakło.",
            AdditionalAnimationType.Image));

        availableMessages.Add(new TutorialMessageData
        (TutorialStep.UpgradeButton, "W tym miejscu możesz modernizować swoje budynki.",
            AdditionalAnimationType.Null));

        availableMessages.Add(new TutorialMessageData
        (TutorialStep.SelectingWorker,
            "Cecha pracownika oznacza jego mocne strony. Weź je pod uwagę przeglądając listę kandydatów.",
            AdditionalAnimationType.Image));

        availableMessages.Add(new TutorialMessageData
        (TutorialStep.RepairOfStand,
            "Stanowisko wymaga przeglądu, napraw je sam lub zatrudnij konserwatora w dziale personalnym.",
            AdditionalAnimationType.SpriteRenderer));

        availableMessages.Add(new TutorialMessageData
        (TutorialStep.WholeProductionLineWasBuilt,
            "Brawo! \n Zbudowałeś całą linię produkcyjną. Spróbuj wyprodukować swój pierwszy samochód. \n Pamiętaj, aby pilnować stan surowców na każdym stanowisku!",
            AdditionalAnimationType.Null));

        availableMessages.Add(new TutorialMessageData
        (TutorialStep.CarWasProduced,
            "Wyprodukowane auta będą trafiać na parking. Modernizuj go, aby zwiększać jego pojemność.",
            AdditionalAnimationType.Null));

        availableMessages.Add(new TutorialMessageData
        (TutorialStep.CarParked,
            "Poczekaj chwilę, a na pewno znajdzie się kupiec. Możesz przyśpieszyć sprzedaż klikając tutaj.",
            AdditionalAnimationType.SpriteRenderer));

        availableMessages.Add(new TutorialMessageData
        (TutorialStep.RawMaterials, "Tutaj możesz monitorować stan swoich surowców oraz dokupić je na zapas.",
            AdditionalAnimationType.Null));

        availableMessages.Add(new TutorialMessageData
        (TutorialStep.TrainingOfWorker,
            "Gdy pracownik nabierze doświadczenia można wysłać go na szkolenie. Pamiętaj, że w czasie jego trwania nie będzie mógł pracować.",
            AdditionalAnimationType.Null));

        availableMessages.Add(new TutorialMessageData
        (TutorialStep.Production,
            "Możesz tutaj ulepszyć produkowany samochód lub zlecić badanie nowego modelu. Niektóre z modeli wymagają \"prestiż\" - możesz go zdobyć dobrze rozwijając firmę i sprzedając ją zainteresowanemu kupcowi.",
            AdditionalAnimationType.Null));

        availableMessages.Add(new TutorialMessageData
        (TutorialStep.Bonuses,
            "Tutaj możesz wydać swoje kryształy. Pamiętaj, że tylko bonusy permanentne zostaną z tobą na stałe - nawet po prestiżu",
            AdditionalAnimationType.Null));


        StartCoroutine(TryToShowFirstTutorialInNextFrame());
    }

    private IEnumerator TryToShowFirstTutorialInNextFrame()
    {
        yield return null;
        // The window action runs only if the step is actually shown, so buttons are locked only
        // while EnteringNick is still pending.
        TryToShow(TutorialStep.EnteringNick, () => UpdateButtons(false));
    }

    public void TryToShow(TutorialStep stepName, UnityAction windowAction = null, float assistantShowDelay = 0f)
    {
        if (data == null)
            Start();

        // Shown only if tutorials are not skipped, no other step is up, and this step was never
        // completed.
        if (!data.skip && !tutorialIsShowed && !data.shownTutorials.Contains(stepName))
        {
            tutorialIsShowed = true;
            skipButton.SetActive(true);
            currentTutorialMessage = availableMessages.FirstOrDefault(msg => msg.name == stepName);
            // Whether a text bubble is needed is decided by whether the message string is empty.
            bool provideAssistant = currentTutorialMessage.message != String.Empty;

            if (provideAssistant)
            {
                // The bubble appears after assistantShowDelay seconds; ShowAssistant rechecks that
                // this step is still current before spawning it.
                StartCoroutine(ShowAssistant(assistantShowDelay));
                assistantIsVisible = true;
            }

            // BuildButton locks the other buttons so the player can only use the highlighted one.
            if (currentTutorialMessage.name == TutorialStep.BuildButton)
                UpdateButtons(false);

            GameObject animationObject = null;
            
            // SpriteRenderer hands are parented to the assigned container and Image hands to this
            // object; the Null type spawns nothing.
            if (currentTutorialMessage.additionalAnimationType == AdditionalAnimationType.SpriteRenderer)
                animationObject = Instantiate((GameObject)Resources.Load("Animations/Tutorial hand sprite renderer"), containerForSpriteRendererAnimation.transform);
            else if (currentTutorialMessage.additionalAnimationType == AdditionalAnimationType.Image)
                animationObject = Instantiate((GameObject)Resources.Load("Animations/Tutorial hand image"), transform);

            if (animationObject != null)
            {
                // The Animator state is named after the enum value, e.g. "BuildButton Tutorial
                // hand".
                animationObject.GetComponent<Animator>().Play(currentTutorialMessage.name + " Tutorial hand");
                currentTutorialAnimations.Add(animationObject);
            }

            // Invoked only when the step is shown, after its animations exist.
            windowAction?.Invoke();
        }
    }

    public void TryToHide(TutorialStep stepName)
    {
        // Hiding a step that is not current does nothing, so listeners left over from an earlier
        // step have no effect.
        if (currentTutorialMessage != null && currentTutorialMessage.name == stepName)
        {
            for (int i = 0; i < currentTutorialAnimations.Count; i++) Destroy(currentTutorialAnimations[i]);
            currentTutorialAnimations.Clear();
            tutorialIsShowed = false;
            skipButton.SetActive(false);
            // Recording the step here means it will never show again; it is saved at once.
            data.shownTutorials.Add(stepName);
            Player.Instance.SaveTutorial(data);
            assistantIsVisible = false;
        }
    }

    /// <summary>
    /// Must be run with StartCoroutine; after a fixed 0.5 s it goes through the same checks as
    /// TryToShow.
    /// </summary>
    public IEnumerator TryToShowWithDelay(TutorialStep stepName)
    {
        yield return new WaitForSeconds(0.5f);
        TryToShow(stepName);
    }


    /// <summary>
    /// The flag is set first so later TryToShow and DisableButton calls do nothing; the current
    /// step is then hidden, which also records it as shown, and all buttons are unlocked.
    /// </summary>
    public void Skip()
    {
        data.skip = true;
        Player.Instance.SaveTutorial(data);
        TryToHide(currentTutorialMessage.name);
        UpdateButtons(true);
    }

    public void EnableButton(Button button, bool forceColor)
    {
        button.interactable = true;
        if (forceColor)
            button.GetComponent<Image>().color = defaultColor;
    }

    /// <summary>
    /// After a skip this leaves the button untouched, so buttons stay usable.
    /// </summary>
    public void DisableButton(Button button, bool forceColor)
    {
        if (data.skip == false)
        {
            button.interactable = false;
            if (forceColor)
                button.GetComponent<Image>().color = darkerColor;
        }
    }

    public void UpdateButtons(bool enable)
    {
        // Counts from 1, so the first button compares as 1 against the threshold.
        int counter = 0;

        foreach (Button button in disabledButtons)
        {
            counter++;

            if (enable)
                EnableButton(button, counter <= disabledButtons.Count-disabledButtonImages.Count);
            else
                DisableButton(button, counter <= disabledButtons.Count-disabledButtonImages.Count);
        }

        foreach (Image image in disabledButtonImages)
            image.color = enable ? defaultColor : darkerColor;
    }

    /// <summary>
    /// The parameter is a delay. The message is captured before waiting; if the step was hidden or
    /// replaced meanwhile, nothing is spawned.
    /// </summary>
    private IEnumerator ShowAssistant(float duration)
    {
        TutorialMessageData message = currentTutorialMessage;
        yield return new WaitForSeconds(duration);
        if (!tutorialIsShowed || currentTutorialMessage != message)
            yield break;
        GameObject assistantInstance = Instantiate((GameObject)Resources.Load("Animations/Assistant animation"), transform);
        GameObject textField = assistantInstance.transform.Find("Message").gameObject;
        // The stored message text is used as the localization key.
        textField.GetComponent<TextMeshProUGUI>().text = I2.Loc.LocalizationManager.GetTextTranslation(message.message);
        // A Button is added to the text at runtime, so tapping the text and tapping Close both
        // hide this step.
        textField.AddComponent<Button>().onClick.AddListener(() => TryToHide(message.name));
        assistantInstance.transform.Find("Close").GetComponent<Button>().onClick.AddListener(() => TryToHide(message.name));
        currentTutorialAnimations.Add(assistantInstance);
    }
    
    /// <summary>
    /// Waits half of 1.925 s (about 0.96 s), then restarts the stand's progress bar every 1.925 s.
    /// It stops once no step is showing, but that is checked only once per cycle.
    /// </summary>
    public IEnumerator ShowStandWorkAnimation(StandAppearance standAppearance)
    { 
        float animTime = 1.925f;
        float standProgressbarFirstProgress = animTime / 2;
        yield return new WaitForSeconds(standProgressbarFirstProgress);
        
        while (tutorialIsShowed)
        {
            standAppearance.progressbar.StartAnimation();
            yield return new WaitForSeconds(animTime);
        }
    }
    
    
    /// <summary>
    /// Added to the list so the flash is destroyed when the current step is hidden.
    /// </summary>
    public void ShowParkingFlashAnimation()
    {
        GameObject animationObject =
            Instantiate((GameObject)Resources.Load("Animations/Parking flash"), containerForSpriteRendererAnimation.transform);
        currentTutorialAnimations.Add(animationObject);
    }
}
