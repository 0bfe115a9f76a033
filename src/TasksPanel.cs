/*
 * Builds and drives the tasks screen, choosing one of three layouts from the shared Tasks state: a
 * list of tasks to pick from, progress on the accepted task, or a countdown until new tasks
 * arrive. Show opens the panel through PanelManager and passes a callback that fills the matching
 * layout. Each fill method wires its buttons to Tasks and starts coroutines that rewrite text
 * every updateTimeInSeconds while the state stays unchanged. Show also starts a coroutine that
 * waits out any remaining cooldown and then tells Tasks that new tasks are ready.
 */
using DG.Tweening;
using I2.Loc;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TasksPanel : Singleton<TasksPanel>
{
    /// <summary>
    /// Set only in InstantiateSelectTaskPanel, so PlayReplaceTasksAnimation needs the select layout
    /// to have been built first.
    /// </summary>
    private Animator tasksToSelectFromAnimator;

    private const float durationOfTaskWasChanged = 1f;
    private const float durationOfShowingTheRevealedTask = 2f;
    /// <summary>
    /// Each circle pulse fades in over fadeDuration and waits fadeOutDelay before fading out over
    /// fadeDuration: 0.4 + 1.2 + 0.4 = 2 s, the same length as the scale tween in CircleAnimation.
    /// </summary>
    private const float fadeOutDelay = 1.2f;
    private const float fadeDuration = 0.4f;
    /// <summary>
    /// Interval between text refreshes in both polling coroutines.
    /// </summary>
    private float updateTimeInSeconds = 1f;

    /// <summary>
    /// The two-argument Vector3 constructor leaves z at 0.
    /// </summary>
    private readonly Vector3 taskIconAnimationScale = new Vector3(2.5f, 2.5f);

    /// <summary>
    /// Read fresh on every access, so loops and checks see state changes that Tasks makes while
    /// they wait.
    /// </summary>
    private TasksState state => Singleton<Tasks>.Instance.state;

    private IEnumerator CheckIfWaitingTimeWasFinished(float durationForCheck)
    {
        // Records whether a real wait happens. Show passes 0 when the cooldown has already ended,
        // so NewTasksAreAvailable then receives false.
        bool hasToWait = durationForCheck > 0f;

        if (hasToWait)
        {
            yield return new WaitForSeconds(durationForCheck);
        }

        // Rechecked after the wait because the state can change meanwhile, for example through the
        // skip button calling NewTasksAreAvailable directly.
        if (state == TasksState.WaitingForNewTask)
        {
            Singleton<Tasks>.Instance.NewTasksAreAvailable(hasToWait);
        }
    }

    private IEnumerator UpdateTimeWhenNewTaskWillBeAvailable(TextMeshProUGUI leftTime)
    {
        // Ends on its own once the state leaves WaitingForNewTask.
        while (state == TasksState.WaitingForNewTask)
        {
            // Remaining seconds are the target UTC time minus now, which can drop below zero after
            // the deadline until the state changes.
            float leftTimeInSeconds = (float)(Singleton<Tasks>.Instance.timeWhenNewTasksWillBeAvailable - Player.DateTimeUtcNow()).TotalSeconds;
            leftTime.text = LocalizationManager.GetTextTranslation("Nowe zadania za:") + " <b>" + DisplayedLeftTime.WithoutSquareBracketsAndWithoutZeros(leftTimeInSeconds) + "</b>";

            yield return new WaitForSeconds(updateTimeInSeconds);
        }
    }

    private IEnumerator UpdateTaskProgress(TextMeshProUGUI taskLeftTime)
    {
        // Same polling pattern as the countdown loop, but it runs only while a task is selected.
        while (state == TasksState.Selected)
        {
            string type = string.Empty;

            // Both car production types share one label. Any other type leaves the label empty.
            if (Singleton<Tasks>.Instance.selectedTask.type == TaskType.ProduceCars || Singleton<Tasks>.Instance.selectedTask.type == TaskType.ProduceNotDevelopedCars)
            {
                type = LocalizationManager.GetTextTranslation("Wyprodukowano:");
            }
            else if (Singleton<Tasks>.Instance.selectedTask.type == TaskType.TrainWorkers)
            {
                type = LocalizationManager.GetTextTranslation("Wyszkolono:");
            }
            else if (Singleton<Tasks>.Instance.selectedTask.type == TaskType.UpgradeBuildings)
            {
                type = LocalizationManager.GetTextTranslation("Ulepszono:");
            }
            else if (Singleton<Tasks>.Instance.selectedTask.type == TaskType.Tap)
            {
                type = LocalizationManager.GetTextTranslation("Wykonano:");
            }

            float leftTimeInSeconds = (float)(Singleton<Tasks>.Instance.selectedTask.FinishTime() - Player.DateTimeUtcNow()).TotalSeconds;

            // Done and required counts are each the sum of the four per-type counters, so the sum
            // equals one type's count when the other three are zero. For example, 3 cars built
            // toward 10 shows 3 / 10.
            taskLeftTime.text = "<b>" + LocalizationManager.GetTextTranslation("Progres:") + "</b>\n" + type + " <b>" +
                (Singleton<Tasks>.Instance.numberOfCarsBuilt + Singleton<Tasks>.Instance.numberOfWorkersToTrain + Singleton<Tasks>.Instance.numberOfBuildingsToUpgrade + Singleton<Tasks>.Instance.numberOfTaps).ToString() + "</b> / " +
                (Singleton<Tasks>.Instance.selectedTask.numberOfCarsToBuild + Singleton<Tasks>.Instance.selectedTask.numberOfWorkersToTrain + Singleton<Tasks>.Instance.selectedTask.numberOfBuildingsToUpgrade + Singleton<Tasks>.Instance.selectedTask.numberOfRequiredTaps).ToString() + "\n" +
                LocalizationManager.GetTextTranslation("Pozostało:") + " <b>" + DisplayedLeftTime.WithoutSquareBracketsAndWithoutZeros(leftTimeInSeconds);

            yield return new WaitForSeconds(updateTimeInSeconds);
        }
    }

    /// <summary>
    /// Fills one task card with its icon, goal text and rewards. The card starts with its car image
    /// visible, and non-car types hide it and enable their own icon.
    /// </summary>
    private void InformationInTaskContainer(Task task, GameObject taskContainer)
    {
        var carImage = taskContainer.transform.Find("Image/Car image").GetComponent<Image>();

        string type = string.Empty, name = string.Empty;

        if (task.type == TaskType.ProduceCars || task.type == TaskType.ProduceNotDevelopedCars)
        {
            carImage.sprite = Singleton<Production>.Instance.GetCarSprite(task.carId);

            type = LocalizationManager.GetTextTranslation("Wyprodukuj");
            name = task.carName;

            // Starts two looping pulses 1 s apart, which is half of the 2 s cycle, so the circles
            // alternate.
            if (task.type == TaskType.ProduceNotDevelopedCars)
            {
                var circleMask = taskContainer.transform.Find("Image/Circle mask").gameObject;
                var firstCircle = circleMask.transform.Find("Circle 1").gameObject;
                var secondCircle = circleMask.transform.Find("Circle 2").gameObject;

                StartCoroutine(CircleAnimation(firstCircle, 0f));
                StartCoroutine(CircleAnimation(secondCircle, 1f));
            }
        }
        else if (task.type == TaskType.TrainWorkers)
        {
            carImage.gameObject.SetActive(false);
            taskContainer.transform.Find("Image/Worker image").gameObject.SetActive(true);

            type = LocalizationManager.GetTextTranslation("Szkól");
            name = LocalizationManager.GetTextTranslation("razy pracowników");
        }
        else if (task.type == TaskType.UpgradeBuildings)
        {
            carImage.gameObject.SetActive(false);
            taskContainer.transform.Find("Image/Building image").gameObject.SetActive(true);

            type = LocalizationManager.GetTextTranslation("Ulepsz");
            name = LocalizationManager.GetTextTranslation("budynków");
        }
        else if (task.type == TaskType.Tap)
        {
            carImage.gameObject.SetActive(false);
            taskContainer.transform.Find("Image/Tap image").gameObject.SetActive(true);

            type = LocalizationManager.GetTextTranslation("Wykonaj");
            name = LocalizationManager.GetTextTranslation("tapnięć");
        }

        // The required amount is the same four-counter sum, followed by the task duration in
        // square-bracket format.
        taskContainer.transform.Find("Information/Task").GetComponent<TextMeshProUGUI>().text =
            type + " <b>" +
            (task.numberOfCarsToBuild + task.numberOfWorkersToTrain + task.numberOfBuildingsToUpgrade + task.numberOfRequiredTaps).ToString() +
            "</b> " + name + "\n" +
            LocalizationManager.GetTextTranslation("Czas:") + " " + DisplayedLeftTime.WithSquareBrackets(task.time);

        // Money is always shown. Crystals are appended only when the crystal reward is above zero.
        taskContainer.transform.Find("Information/Prices amount").GetComponent<TextMeshProUGUI>().text =
            DisplayedAmount.GetDisplayedAmount((long)task.priceMoney) + Sprites.moneySprite + " " +
            (task.priceCrystals > 0 ? DisplayedAmount.GetDisplayedAmount((long)task.priceCrystals) + Sprites.crystalsSprite : string.Empty);
    }

    public void Show(bool isOnRightScreenSide)
    {
        // The test flag sets the cooldown to 0.003 hours, about 10.8 s.
        if (Singleton<Testing>.Instance != null && Singleton<Testing>.Instance.shorterTime)
        {
            Singleton<Tasks>.Instance.timeForNewTasksToBeAvailableInHours = 0.003f;
        }

        // A past deadline gives a negative value, which is clamped to 0 so the check runs
        // immediately.
        float leftTimeInSeconds = (float)(Singleton<Tasks>.Instance.timeWhenNewTasksWillBeAvailable - Player.DateTimeUtcNow()).TotalSeconds;
        StartCoroutine(CheckIfWaitingTimeWasFinished(leftTimeInSeconds <= 0f ? 0f : leftTimeInSeconds));

        // Stays SelectTask for the NotSelected state.
        Panel panelType = Panel.SelectTask;

        if (state == TasksState.Selected)
        {
            panelType = Panel.TaskSelected;
        }
        else if (state == TasksState.WaitingForNewTask)
        {
            panelType = Panel.WaitingForNewTask;
        }

        // The background differs only for the waiting state. The layout is chosen later by the
        // fill callback.
        Singleton<PanelManager>.Instance.ShowPanel(
            gameObject,
            "Zadania",
            state == TasksState.WaitingForNewTask ? Background.TasksWhereTaskWasAccepted : Background.Tasks,
            panelType,
            isOnRightScreenSide,
            Direction.Right,
            x =>
            {
                // Any state other than NotSelected or Selected falls through to the waiting
                // layout.
                if (state == TasksState.NotSelected)
                {
                    InstantiateSelectTaskPanel(x);
                }
                else if (state == TasksState.Selected)
                {
                    InstantiateTaskSelectedPanel(x);
                }
                else
                {
                    InstantiateWaitingForNewTaskPanel(x);
                }
            },
            x =>
            {
                // Closes the current layout and calls Show again, which re-reads the state and
                // picks the layout anew.
                Singleton<PanelManager>.Instance.TryToClosePanel(panelType);
                Show(false);
            },
            null,
            null,
            null,
            false,
            false,
            false,
            isOnRightScreenSide);
    }

    /// <summary>
    /// Raises the animator bool for 0.5 s so its transition can start, then lowers it again.
    /// </summary>
    public IEnumerator PlayReplaceTasksAnimation()
    {
        string replaceTasksParameter = "Replace tasks";
        tasksToSelectFromAnimator.SetBool(replaceTasksParameter, true);

        yield return new WaitForSeconds(0.5f);

        // The panel may be destroyed during the wait, and Unity's null check catches that case.
        if (tasksToSelectFromAnimator != null)
        {
            tasksToSelectFromAnimator.SetBool(replaceTasksParameter, false);
        }
    }

    /// <summary>
    /// Starts a pulse cycle after the given delay.
    /// </summary>
    private IEnumerator CircleAnimation(GameObject circle, float delay = 0f)
    {
        yield return new WaitForSeconds(delay);

        CircleAnimation(circle);
    }

    /// <summary>
    /// Runs one pulse, and the scale tween's OnComplete calls it again, so it repeats indefinitely.
    /// If the circle is gone when a cycle would restart, the null check ends the loop.
    /// </summary>
    private void CircleAnimation(GameObject circleWhichAnimationHasToBeSetToDefault)
    {
        if (circleWhichAnimationHasToBeSetToDefault == null) return;

        Image circleWhichAnimationHasToBeSetToDefaultImage = circleWhichAnimationHasToBeSetToDefault.GetComponent<Image>();

        circleWhichAnimationHasToBeSetToDefaultImage.DOFade(1, fadeDuration).OnComplete(() =>
        {
            circleWhichAnimationHasToBeSetToDefaultImage.DOFade(0, fadeDuration).SetDelay(fadeOutDelay);
        });

        // Resets the scale before each grow, so every cycle runs from 1 to 2.5.
        circleWhichAnimationHasToBeSetToDefault.transform.localScale = Vector3.one;

        circleWhichAnimationHasToBeSetToDefault.transform.DOScale(taskIconAnimationScale, 2).OnComplete(() => CircleAnimation(circleWhichAnimationHasToBeSetToDefault));
    }

    /// <summary>
    /// Passes the ad system a callback that swaps the offered tasks and logs an analytics event.
    /// </summary>
    private static void OnMeetAllRequirementsButtonClicked()
    {
        Singleton<Ads>.Instance.ShowAd(() =>
        {
            Singleton<Tasks>.Instance.ChangeTasks();

            AnalyticsEvents.EventsManagerMethods.OnAdWasWatched("Zakładka produkcja - Zmień zadanie");
        }, true);
    }

    private void SkipTasksCooldown()
    {
        Singleton<Tasks>.Instance.NewTasksAreAvailable(true);
    }

    /// <summary>
    /// Ends the cooldown first, then takes the crystal price from Tasks.
    /// </summary>
    private void SkipCooldownFor2000Crystals()
    {
        SkipTasksCooldown();
        Player.SubtractCrystals((long)Singleton<Tasks>.Instance.priceInCrystalsToSkipWaiting);
    }

    /// <summary>
    /// Fills the countdown layout and sets up the crystal-paid skip button.
    /// </summary>
    private void InstantiateWaitingForNewTaskPanel(GameObject panel)
    {
        var leftTime = panel.transform.Find("Left time").GetComponent<TextMeshProUGUI>();
        StartCoroutine(UpdateTimeWhenNewTaskWillBeAvailable(leftTime));

        var skipButton = panel.transform.Find("Skip").GetComponent<Button>();

        skipButton.onClick.AddListener(delegate 
        { 
            SkipCooldownFor2000Crystals(); 
        });

        // The label price and the price given to PayButton both come from
        // priceInCrystalsToSkipWaiting, so they match.
        skipButton.gameObject.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("Pomiń") + " " + Singleton<Tasks>.Instance.priceInCrystalsToSkipWaiting.ToString() + " " + Sprites.crystalsSprite;

        // Added at runtime, so the button prefab does not need this component.
        PayButton addPayButtonScript = skipButton.gameObject.AddComponent<PayButton>();
        addPayButtonScript.SetTypeAndPrice(PayButtonType.Crystals, Singleton<Tasks>.Instance.priceInCrystalsToSkipWaiting);
    }

    private void InstantiateTaskSelectedPanel(GameObject panel)
    {
        var taskContainer = panel.transform.Find("Task container").gameObject;
        InformationInTaskContainer(Singleton<Tasks>.Instance.selectedTask, taskContainer);

        var taskProgress = panel.transform.Find("Progress").GetComponent<TextMeshProUGUI>();
        StartCoroutine(UpdateTaskProgress(taskProgress));

        // Cancelling calls TaskWasNotCompleted with zero delay on the current selected task.
        panel.transform.Find("Cancel the task").GetComponent<Button>().onClick.AddListener(delegate { StartCoroutine(Singleton<Tasks>.Instance.TaskWasNotCompleted(0f, Singleton<Tasks>.Instance.selectedTask)); });
    }

    private void InstantiateSelectTaskPanel(GameObject panel)
    {
        // Lets Tasks prepare before its offered tasks are read.
        Singleton<Tasks>.Instance.OnInstantiateSelectTaskPanel();

        var tasksToSelectFrom = panel.transform.Find("Tasks").gameObject;
        tasksToSelectFromAnimator = tasksToSelectFrom.GetComponent<Animator>();

        // Task i fills the i-th child of Tasks, so the panel needs at least
        // numberOfTasksToSelectFrom children.
        for (int i = 0; i < Singleton<Tasks>.Instance.numberOfTasksToSelectFrom; i++)
        {
            // A new local on each iteration, so each Accept listener captures its own task rather
            // than the last one.
            var taskToSelect = Singleton<Tasks>.Instance.tasksToSelectFrom[i];

            var taskContainer = tasksToSelectFrom.transform.GetChild(i).gameObject;
            InformationInTaskContainer(taskToSelect, taskContainer);

            taskContainer.transform.Find("Accept").GetComponent<Button>().onClick.AddListener(delegate { Singleton<Tasks>.Instance.AcceptTask(taskToSelect); });
        }

        // Changing tasks goes through the ad flow instead of happening directly.
        panel.transform.Find("Change tasks").GetComponent<Button>().onClick.AddListener(OnMeetAllRequirementsButtonClicked);
    }
}
