/*
 * Runs a timed task system: it keeps a persisted TasksData record, offers a set of randomly
 * generated tasks, tracks progress on the one the player accepts, pays its reward or reports
 * failure, and then makes the player wait before new tasks are offered. Other game systems report
 * events through the public notification methods (car built, worker trained, building upgraded,
 * tap). Each of these raises a counter in the data and checks whether the task is complete.
 * Deadlines and the waiting period are driven by coroutines that sleep for the remaining seconds
 * and then recheck the state, so a coroutine that outlived its task does nothing. Changes are
 * written back through the Player's SaveTasks.
 */
using I2.Loc;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Tasks : Singleton<Tasks>
{
    const float secondsInHour = 3600f;
    /// <summary>
    /// Money paid per worker or per building. Upgrade rewards are also multiplied by the era.
    /// </summary>
    const int moneyRewardPerUnit = 200000;
    /// <summary>
    /// Upper bound passed to Random.Range(int, int), which excludes it, so 1 to 5 workers are
    /// requested.
    /// </summary>
    const int maxWorkersToTrainExclusive = 6;
    /// <summary>
    /// Exclusive upper bound, so 1 to 7 buildings are requested.
    /// </summary>
    const int maxBuildingsToUpgradeExclusive = 8;
    const int minTaps = 100;
    /// <summary>
    /// Exclusive bound, so a tap task asks for 100 to 1000 taps.
    /// </summary>
    const int maxTapsExclusive = 1001;
    const int secondsPerTap = 10;
    /// <summary>
    /// Scales both the car production time and the tap reward.
    /// </summary>
    const float taskMultiplier = 1.5f;
    /// <summary>
    /// Applied to both money and crystals when the task asks for a car that has not been developed
    /// yet.
    /// </summary>
    const int notDevelopedCarRewardMultiplier = 10;

    [HideInInspector]
    public float timeForNewTasksToBeAvailableInHours = 6;
    [HideInInspector]
    public int priceInCrystalsToSkipWaiting = 5;
    [HideInInspector]
    public int numberOfTasksToSelectFrom = 3;
    /// <summary>
    /// Bounds of the random float factor that multiplies a car's material price per unit when a
    /// car-production reward is computed.
    /// </summary>
    float baseTaskMultiplierMin = 10f;
    float baseTaskMultiplierMax = 37.5f;
    /// <summary>
    /// These properties read straight through to data, so they are only valid after Start has
    /// assigned it.
    /// </summary>
    public TasksState state
    {
        get
        {
            return data.state;
        }
    }
    public DateTime timeWhenNewTasksWillBeAvailable
    {
        get
        {
            return data.timeWhenNewTasksWillBeAvailable;
        }
    }
    public Task selectedTask
    {
        get
        {
            return data.selectedTask;
        }
    }
    public int numberOfCarsBuilt
    {
        get
        {
            return data.numberOfCarsBuilt;
        }
    }
    public int numberOfWorkersToTrain
    {
        get
        {
            return data.numberOfWorkersToTrain;
        }
    }
    public int numberOfBuildingsToUpgrade
    {
        get
        {
            return data.numberOfBuildingsToUpgrade;
        }
    }
    public int numberOfTaps
    {
        get
        {
            return data.numberOfTaps;
        }
    }
    public List<Task> tasksToSelectFrom
    {
        get
        {
            return data.tasksToSelectFrom;
        }
    }
    DateTime timeWhenTasksWereCreated
    {
        get
        {
            return data.timeWhenTasksWereCreated;
        }
    }
    /// <summary>
    /// Persisted task record shared with Player, which saves it. All progress counters and state
    /// live here rather than in fields.
    /// </summary>
    TasksData data;

    #region Internal Methods

    void Start()
    {
        // Loading the saved task data can throw. In that case a fresh record replaces it and is
        // saved at once.
        try
        {
            data = Singleton<Player>.Instance.tasksData;
        }
        catch
        {
            data = new TasksData();
            Singleton<Player>.Instance.SaveTasks(data);
        }
        // Deadline checks are postponed until the offline income panel is closed or skipped,
        // rather than running in Start.
        EventManager.AddListener(EventName.OFFLINE_INCOME_PANEL_WAS_CLOSED_OR_NOT_SHOWN, OnStart);
    }

    void OnStart()
    {
        try
        {
            if (state == TasksState.Selected)
            {
                // Offline time is not added here. A task whose deadline has already passed gets a
                // delay of zero and fails almost at once.
                double taskTimeLeft = GetTaskTimeLeft(false);
                // The coroutine captures the current task, so it only fails that task if it is
                // still selected when the delay ends.
                StartCoroutine(TaskWasNotCompleted(taskTimeLeft > 0 ? (float)taskTimeLeft : .0f, data.selectedTask));
            }
        }
        catch
        {
            data = new TasksData();
            Singleton<Player>.Instance.SaveTasks(data);
        }
    }

    /// <summary>
    /// Clears progress and the selected task, then enters the waiting state for
    /// timeForNewTasksToBeAvailableInHours. The refresh and save come after the data is reset so
    /// that both see the final state.
    /// </summary>
    void TaskEnded()
    {
        data.numberOfCarsBuilt = 0;
        data.numberOfWorkersToTrain = 0;
        data.numberOfBuildingsToUpgrade = 0;
        data.numberOfTaps = 0;
        data.selectedTask = null;
        data.state = TasksState.WaitingForNewTask;
        data.timeWhenNewTasksWillBeAvailable = Player.DateTimeUtcNow().AddHours(timeForNewTasksToBeAvailableInHours);
        // The delay is measured from the deadline just set, so with the default of 6 hours it is
        // 21600 seconds.
        StartCoroutine(CheckIfWaitingTimeWasFinished((float)(timeWhenNewTasksWillBeAvailable - Player.DateTimeUtcNow()).TotalSeconds));
        Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.TaskSelected);
        Singleton<Player>.Instance.SaveTasks(data);
    }

    private TaskType GetRandomTaskType()
    {
        // Picks uniformly among all enum values. Types that cannot be offered are rejected and
        // redrawn by CreateNewTasks.
        Array values = Enum.GetValues(typeof(TaskType));
        TaskType randomTaskType = (TaskType)values.GetValue(UnityEngine.Random.Range(0, values.Length));
        return randomTaskType;
    }

    void CreateTrainWorkersTask()
    {
        // For example, 3 workers gives 3 × 3600 = 10800 seconds and 3 × 200000 = 600000 money.
        int amount = UnityEngine.Random.Range(1, maxWorkersToTrainExclusive);
        float time = amount * secondsInHour;
        int priceMoney = amount * moneyRewardPerUnit;
        tasksToSelectFrom.Add(new Task(TaskType.TrainWorkers, 0, string.Empty, amount, time, priceMoney));
    }

    void CreateTapTask()
    {
        int amount = UnityEngine.Random.Range(minTaps, maxTapsExclusive);
        float time = amount * secondsPerTap;
        // The reward scales with the default income. For example, 200 taps give 2000 seconds and a
        // reward of income × 200 × 1.5.
        int priceMoney = Convert.ToInt32(Singleton<EarningsAnimatorManager>.Instance.GetDefaultIncome() * amount * taskMultiplier);
        tasksToSelectFrom.Add(new Task(TaskType.Tap, 0, string.Empty, amount, time, priceMoney));
    }

    private void CreateUpgradeBuildingsTask()
    {
        int amount = UnityEngine.Random.Range(1, maxBuildingsToUpgradeExclusive);
        float time = amount * secondsInHour;
        int era = Singleton<Era>.Instance.GetEra();
        // Era 0 is treated as 1. For example, 4 buildings in era 3 gives 4 × 200000 × 3 = 2400000.
        int priceMoney = amount * moneyRewardPerUnit * (era == 0 ? 1 : era);
        tasksToSelectFrom.Add(new Task(TaskType.UpgradeBuildings, 0, string.Empty, amount, time, priceMoney));
    }

    void CreateProduceCarsTask(CarInformation car, int taskCounter, bool useCrystalsInReward = true)
    {
        int carId = car.id;
        string carType = Singleton<Production>.Instance.GetHumanizedCarType(car);
        // Later slots ask for more cars. taskCounter 1 gives a lower bound of 10 and a max of 15,
        // and the +1 makes Random.Range return 10 to 15 inclusive.
        int amountOfCarsToBeProduced = 5 * (taskCounter + 1);
        int max = amountOfCarsToBeProduced + 5;
        int amount = UnityEngine.Random.Range(amountOfCarsToBeProduced, max + 1);
        float time = car.GetCarConstructionTime() * amount * taskMultiplier;
        if (Singleton<Testing>.Instance != null && Singleton<Testing>.Instance.shorterTime)
        {
            // Testing shortcut that divides the duration by 125 when the Testing singleton exists
            // and has shorterTime set.
            time /= 125;
        }
        float baseRewardInMoney = car.GetPriceOfMaterials();
        int priceMoney = Convert.ToInt32(baseRewardInMoney * UnityEngine.Random.Range(baseTaskMultiplierMin, baseTaskMultiplierMax) * amount);
        int numberOfCrystals = 0;
        // About a 5% chance of crystals. Random.Range(5, 10) on ints yields 5 to 9.
        if(UnityEngine.Random.Range(0f, 1f) <= 0.05f)
        {
            numberOfCrystals = UnityEngine.Random.Range(5, 10);
        }
        if (!useCrystalsInReward)
        {
            priceMoney *= notDevelopedCarRewardMultiplier;
            numberOfCrystals *= notDevelopedCarRewardMultiplier;
        }
        // The reward flag also selects the task type. Passing false marks the task as
        // ProduceNotDevelopedCars.
        tasksToSelectFrom.Add(new Task(useCrystalsInReward ? TaskType.ProduceCars : TaskType.ProduceNotDevelopedCars, carId, carType, amount, time, priceMoney, numberOfCrystals));
    }

    private bool TasksToSelectAreTooOld()
    {
        // Tasks expire once they are older than the same number of hours used for the waiting
        // period.
        return (Player.DateTimeUtcNow() - timeWhenTasksWereCreated).TotalHours > timeForNewTasksToBeAvailableInHours;
    }

    private void CreateNewTasks()
    {
        data.timeWhenTasksWereCreated = Player.DateTimeUtcNow();

        // Reuses the existing list when there is one, so references already held to
        // tasksToSelectFrom see the new tasks.
        if (tasksToSelectFrom != null)
        {
            tasksToSelectFrom.Clear();
        }
        else
        {
            data.tasksToSelectFrom = new List<Task>();
        }

        //Create tasks
        CarInformation car = Singleton<Production>.Instance.GetMostExpensiveCar();

        // Loops until numberOfTasksToSelectFrom tasks exist. Whenever a drawn type is unavailable,
        // counter is decremented so that slot is drawn again.
        for (int counter = 0; counter < numberOfTasksToSelectFrom; counter++)
        {
            TaskType taskType = GetRandomTaskType();
            switch (taskType)
            {
                case TaskType.ProduceCars:
                    // counter is passed so the required car count grows with the slot index.
                    CreateProduceCarsTask(car, counter);
                    break;
                case TaskType.TrainWorkers:
                    if (Singleton<HumanResources>.Instance.WorkersCantBeTrained())
                    {
                        counter--;
                    }
                    else
                    {
                        CreateTrainWorkersTask();
                        break;
                    }
                    break;
                case TaskType.UpgradeBuildings:
                    if (Singleton<ProductionController>.Instance.BuildingsCantBeUpgraded())
                    {
                        counter--;
                    }
                    else
                    {
                        CreateUpgradeBuildingsTask();
                        break;
                    }
                    break;
                case TaskType.Tap:
                    CreateTapTask();
                    break;
                case TaskType.ProduceNotDevelopedCars:
                    if (Singleton<Production>.Instance.WereAllCarsDeveloped())
                    {
                        counter--;
                    }
                    else
                    {
                        CarInformation mosExpProducedCar = Singleton<Production>.Instance.GetNotDevelopedCar();
                        CreateProduceCarsTask(mosExpProducedCar, counter, false);
                        break;
                    }
                    break;
                default:
                    break;
            }
        }
        // The new list and creation time are persisted once, after all slots are filled.
        Singleton<Player>.Instance.SaveTasks(data);
    }

    void TaskWasCompleted()
    {
        Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
        // Rewards are read from selectedTask before TaskEnded clears it. AddMessage depends on
        // that order too.
        Player.AddMoney(selectedTask.priceMoney);
        Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
        Player.AddCrystals(selectedTask.priceCrystals, AnalyticsEvents.SourceOfCrystalEarnings.Tasks);
        AddMessage();
        TaskEnded();
        Singleton<Achievements>.Instance.AddAmountToAchievement(1, AchievementType.Task);
        Singleton<Sounds>.Instance.PlaySound(SoundName.TaskCompleted);
    }

    void AddMessage()
    {
        // Base of a localization key. Digits are appended per reward, giving key+"1" for one
        // reward or key+"12" for two. The translation is expected to contain /1/ and /2/
        // placeholders.
        string msg = "Zadanie wykonane. Otrzymałeś ";

        bool isEarnedMoney = selectedTask.priceMoney > 0;
        bool isEarnedCrystals = selectedTask.priceCrystals > 0;

        List<string> amounts = new List<string>();
        if (isEarnedMoney){
            amounts.Add(DisplayedAmount.GetDisplayedAmount(selectedTask.priceMoney) + " " + Sprites.moneySprite);
        }
        if (isEarnedCrystals)
        {
            amounts.Add(DisplayedAmount.GetDisplayedAmount(selectedTask.priceCrystals) + " " + Sprites.crystalsSprite);
        }

        for (int i = 1; i <= amounts.Count; i ++)
        {
            msg += i.ToString();
        }
        msg = I2.Loc.LocalizationManager.GetTextTranslation(msg);
        for (int i = 1; i <= amounts.Count; i ++)
        {
            // Replaces placeholder /i/ with the i-th formatted amount, with money first when both
            // rewards exist.
            msg = msg.Replace("/" + i.ToString() + "/", amounts[i - 1]);
        }

        Singleton<Mailbox>.Instance.AddMessage(msg);
    }

    public IEnumerator TaskWasNotCompleted(float delayForCoroutineInSeconds, Task taskChecked)
    {
        yield return new WaitForSeconds(delayForCoroutineInSeconds);
        // Fails the task only if it is still the one captured when the coroutine started. A
        // completed or replaced task makes this coroutine do nothing.
        if (selectedTask == taskChecked)
        {
            Singleton<Mailbox>.Instance.AddMessage(I2.Loc.LocalizationManager.GetTextTranslation("Niestety, zadanie nie zostało wykonane"));
            TaskEnded();
            Singleton<Sounds>.Instance.PlaySound(SoundName.TaskFailed);
        }
    }

    IEnumerator CheckIfWaitingTimeWasFinished(float delayForCoroutineInSeconds)
    {
        yield return new WaitForSeconds(delayForCoroutineInSeconds);
        // Rechecks both state and clock, because the player may have skipped the wait or the
        // coroutine's timing may differ from wall-clock time.
        if (state == TasksState.WaitingForNewTask && timeWhenNewTasksWillBeAvailable < Player.DateTimeUtcNow())
        {
            NewTasksAreAvailable();
        }
    }
    #endregion Internal Methods

    #region External Methods

    /// <summary>
    /// Uses Call after instantiating panel
    /// </summary>
    public void OnInstantiateSelectTaskPanel()
    {
        // Builds tasks lazily when the panel opens, either on first use or once the current set is
        // older than the waiting period.
        if (tasksToSelectFrom == null || TasksToSelectAreTooOld())
        {
            CreateNewTasks();
        }
    }

    /// <summary>
    /// Regenerates the offered tasks on demand, then refreshes the panel and plays its replace
    /// animation.
    /// </summary>
    public void ChangeTasks()
    {
        CreateNewTasks();
        Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.SelectTask);
        StartCoroutine(Singleton<TasksPanel>.Instance.PlayReplaceTasksAnimation());
    }

    //new task is available after time has passed
    public void NewTasksAreAvailable(bool refreshPanelIfOpen = true)
    {
        // State is set before CreateNewTasks so that the save inside it stores NotSelected.
        data.state = TasksState.NotSelected;
        CreateNewTasks();
        if (refreshPanelIfOpen)
        {
            Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.WaitingForNewTask);
        }
    }

    public void AcceptTask(Task task)
    {
        data.state = TasksState.Selected;
        data.selectedTask = task;
        // Start is called on the stored task before the deadline coroutine begins. GetTaskTimeLeft
        // later relies on its FinishTime.
        selectedTask.Start();
        // The deadline is task.time seconds from now, the same duration computed when the task was
        // created.
        StartCoroutine(TaskWasNotCompleted(task.time, selectedTask));
        Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.SelectTask);
        Singleton<Player>.Instance.SaveTasks(data);
    }

    public void CarWasBuilt(CarInformation car)
    {
        if (selectedTask != null) //there are tasks
        {   //there are 2 types of tasks to develop a car
            if (selectedTask.type == TaskType.ProduceCars || selectedTask.type == TaskType.ProduceNotDevelopedCars)
            {
                if (selectedTask.carId == car.id)
                {
                    data.numberOfCarsBuilt += 1;
                    if (selectedTask.WasCompleted(data.numberOfCarsBuilt))
                    {
                        TaskWasCompleted();
                    }
                }
                // Saves for any production task, even when the built car does not match the task's
                // car.
                Singleton<Player>.Instance.SaveTasks(data);
            }
        }
    }

    public void CarWasBuilt(Assets.Scripts.Production_line.OfflineIncome.CarType car)
    {
        // First throws if no car has the given type, so every reported CarType must exist in
        // Production.cars.
        CarWasBuilt(Singleton<Production>.Instance.cars.First(c => c.carType == car));
    }

    public void WorkerWasTrained()
    {
        if (selectedTask != null && selectedTask.type == TaskType.TrainWorkers) 
        {   
            data.numberOfWorkersToTrain += 1;
            if (selectedTask.WasCompleted(data.numberOfWorkersToTrain))
            {
                TaskWasCompleted();
            }
            
            Singleton<Player>.Instance.SaveTasks(data);
        }
    }

    public void BuidlingWasUpgraded()
    {
        if (selectedTask != null && selectedTask.type == TaskType.UpgradeBuildings)
        {   
            data.numberOfBuildingsToUpgrade += 1;
            if (selectedTask.WasCompleted(data.numberOfBuildingsToUpgrade))
            {
                TaskWasCompleted();
            }
            
            Singleton<Player>.Instance.SaveTasks(data);
        }
    }

    public void TapWasDone()
    {
        if (selectedTask != null && selectedTask.type == TaskType.Tap)
        {
            data.numberOfTaps += 1;
            if (selectedTask.WasCompleted(data.numberOfTaps))
            {
                TaskWasCompleted();
            }

            Singleton<Player>.Instance.SaveTasks(data);
        }
    }

    public int GetNotDevelopedCarIdFromTask()
    {
        // Assumes a task is selected. Check WasTaskSelectedToDevelopNotProducedCar first, since a
        // null selectedTask would throw here.
        return data.selectedTask.carId;
    }

    public bool WasTaskSelectedToDevelopNotProducedCar()
    {
        return data.selectedTask != null && data.selectedTask.type == TaskType.ProduceNotDevelopedCars;
    }

    //number is negative value if the task's time has run out, 0 if no task is selected
    public double GetTaskTimeLeft(bool includeOfflineTime)
    {
        if (state == TasksState.Selected)
        {
            // The result is negative once the deadline has passed. includeOfflineTime adds the
            // SaveGame offline seconds to the remaining time.
            return (data.selectedTask.FinishTime() - Player.DateTimeUtcNow()).TotalSeconds + (includeOfflineTime ? Singleton<SaveGame>.Instance.GetOfflineTime() : 0);
        }
        return 0;
    }
    #endregion External Methods
}
