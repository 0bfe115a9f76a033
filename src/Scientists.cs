/*
 * Runs a research loop that turns hired scientists into points, which unlock the next developable
 * car. TryToAddPoints picks the first car marked CanBeDeveloped and starts the AddPoints
 * coroutine. Each cycle waits data.time seconds, then animates one cycle's worth of points into
 * data.points. Once the required total is reached, it ends that car's development, subtracts the
 * cost and calls TryToAddPoints again. Offline gains from GetAndAddPointsInOfflineTime set
 * isNeedToFlash, which cuts the current wait short. Progress bars in this view and in the two
 * panels all read the same progress and points values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Scientists : Singleton<Scientists>
{
    public const float startTime = 7;
    public const int startNumberOfScientists = 1;

    [SerializeField]
    private List<GameObject> cars;
    [SerializeField]
    private Slider progress;
    [SerializeField]
    private TextMeshProUGUI points;
    [SerializeField]
    private Animator scientist;
    [SerializeField]
    private List<GameObject> developedCar;
    [SerializeField]
    private CanvasGroup pointsAddingAnimation;
    [SerializeField]
    private TextMeshProUGUI pointsAdded;

    /// <summary>
    /// Offset the floating label slides by in world units. The same name's pair below is used for
    /// both panel labels.
    /// </summary>
    private readonly Vector3 pointsAddedInProductionPanelMove = new Vector3(0, 0.5f);
    private readonly Vector3 pointsAddedInScientistsPanelMove = new Vector3(0, 40);
    public ScientistsData data { get; private set; }

    private readonly int animController = Animator.StringToHash("learn");
    /// <summary>
    /// Points needed per car, indexed by car id minus one, so car ids start at 1.
    /// </summary>
    private readonly List<int> pointsRequired = new List<int>
    {
        180, 771, 1543, 3086, 6171, 12343, 24686, 49371, 98743, 197486, 394971, 789943, 1579886, 3159771, 6319543
    };
    private readonly WaitForSeconds waitOneSecond = new WaitForSeconds(1f);
    private int currentlyDevelopedCarId;
    private int requiredPointsToUnlock;
    private const int bonusPointsPercentageOnStart = 20;
    private const int bonusPointsPercentageByLevel = 10;
    private const float firstReduceTimePrice = 1;
    private const float reduceTimePricePercentage = 1.3f;
    private const float reduceTimePerTimeIntervalPrice = 1;
    private const float baseTimeReductionInSeconds = 0.2f;
    private const float lastTimeIntervalPrice = 1;
    private DateTime startDate;
    private DateTime endDate;
    private bool isNeedToFlash;
    private GameObject currentlyDevelopedGameObject;
    private float totalTimeReducedSeconds;

    /// <summary>
    /// data must be assigned before UpdateCars and TryToAddPoints, since both read it.
    /// </summary>
    private void Start()
    {
        scientist.SetBool(animController, true);
        data = Singleton<Player>.Instance.scientistsData;
        UpdateCars();
        TryToAddPoints();
    }

    private void OnNoCarToDevelop()
    {
        if (currentlyDevelopedGameObject != null)
        {
            currentlyDevelopedGameObject.gameObject.SetActive(false);
        }

        scientist.gameObject.SetActive(false);
        points.text = string.Empty;
        progress.value = 0;
    }

    private void SetCurrentlyDevelopedCar()
    {
        if (currentlyDevelopedGameObject != null)
        {
            currentlyDevelopedGameObject.gameObject.SetActive(false);
        }

        // Takes the first car in Production's list that can be developed and marks it in progress,
        // so the next search skips it.
        currentlyDevelopedCarId = Singleton<Production>.Instance.cars.First(car => car.carStatus == CarStatus.CanBeDeveloped).id;
        Singleton<Production>.Instance.cars.First(car => car.carStatus == CarStatus.CanBeDeveloped).carStatus = CarStatus.DevelopmentInProgress;
        requiredPointsToUnlock = GetPointsRequired(currentlyDevelopedCarId);

        currentlyDevelopedGameObject = developedCar[currentlyDevelopedCarId - 1];
        currentlyDevelopedGameObject.gameObject.SetActive(true);
        Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.AllCars);
        Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.Scientists);
    }

    private int GetPointsRequired(int carId) => pointsRequired[carId - 1];

    /// <summary>
    /// Repeats cycles while a car is being unlocked. When it stops, TryToAddPoints either starts
    /// the next car or shows the empty state.
    /// </summary>
    private IEnumerator AddPoints()
    {
        UpdateProgressbars();

        while (data.unlockingIsInProgress)
        {
            startDate = Player.DateTimeUtcNow();
            endDate = Player.DateTimeUtcNow().AddSeconds(data.time);
            // Counts down in frame time, not wall-clock time. An offline catch-up sets
            // isNeedToFlash, which ends the wait early.
            float timeReduction = data.time;

            while (timeReduction >= 0 && !isNeedToFlash)
            {
                timeReduction -= Time.deltaTime;
                yield return null;
            }

            float cyclePointsAdded = 0;
            if (isNeedToFlash)
            {
                // An interrupted cycle only redraws the bars with the offline points already
                // added. It adds no cycle points and plays no animation.
                isNeedToFlash = false;
                UpdateProgressbars();
            }
            else
            {
                cyclePointsAdded = GetPointsAdded();
                // data.points is raised only at the end of this one-second animation, so the
                // threshold check adds the pending amount itself.
                StartCoroutine(AddPointsAnimation());
            }

            if (data.points + cyclePointsAdded >= requiredPointsToUnlock)
            {
                data.unlockingIsInProgress = false;
                // Waiting lets the animation add its points before the cost is subtracted.
                yield return waitOneSecond;

                data.points -= requiredPointsToUnlock;
                Singleton<Production>.Instance.EndDevelopment(currentlyDevelopedCarId);
            }

            Save();
        }

        TryToAddPoints();
    }

    private IEnumerator AddPointsAnimation()
    {
        float time = 1;

        // Over one second, totalTimeReducedSeconds grows from 0 to one cycle's points, so the bars
        // fill smoothly before the real addition.
        while (time >= 0)
        {
            totalTimeReducedSeconds = (1 - time / 1f) * GetPointsAdded();
            time -= Time.deltaTime;
            UpdateProgressbars();
            yield return null;
        }

        totalTimeReducedSeconds = 0;
        data.points += GetPointsAdded();
        AddPointsAnimation(GetPointsAdded());
    }

    private void UpdateProgressbars()
    {
        // Example: required 180, points 100, halfway through a 4.5-point animation. This gives
        // 180-100-2.25=77.75, shown as 78, with the bar at 1-77.75/180. The shown amount never
        // drops below 0.
        var pointsToEnd = requiredPointsToUnlock - data.points;
        var displayedPointsToEnd = Convert.ToInt32(pointsToEnd - totalTimeReducedSeconds);
        points.text =
            $"{DisplayedAmount.GetDisplayedAmountWithSpaces(displayedPointsToEnd >= 0 ? displayedPointsToEnd : 0)} {Sprites.whiteBottleSprite}";
        progress.value = 1 - (pointsToEnd - totalTimeReducedSeconds) / requiredPointsToUnlock;
        UpdateProgressInProductionPanel();
        UpdateProgressInScientistsPanel();
    }

    private void TryToAddPoints()
    {
        data.unlockingIsInProgress = CanDevelopNextCar();
        Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.Scientists);

        if (data.unlockingIsInProgress)
        {
            SetCurrentlyDevelopedCar();
            StartCoroutine(AddPoints());
        }
        else
        {
            OnNoCarToDevelop();
            Singleton<PanelManager>.Instance.TryToRefreshPanel(Panel.AllCars);
        }
    }

    /// <summary>
    /// Fraction of the current cycle elapsed, by UTC wall-clock. Returns 1 when nothing is being
    /// developed.
    /// </summary>
    public float GetAddingPointsProgress() =>
        data.unlockingIsInProgress
            ? (float)((Player.DateTimeUtcNow() - startDate).TotalSeconds / (endDate - startDate).TotalSeconds)
            : 1;

    /// <summary>
    /// Example: 3 scientists at a 50% bonus give 3+3*0.5=4.5 points per cycle.
    /// </summary>
    public float GetPointsAdded() => data.numberOfScientists + data.numberOfScientists * (GetTotalPercentIncreaseOfPoints() / 100f);

    /// <summary>
    /// Sums each prestige level's bonus. Prestige 2 gives 20+30=50 percent, and prestige 0 gives 0.
    /// </summary>
    public int GetTotalPercentIncreaseOfPoints()
    {
        int percent = 0;
        for (int i = 0; i < Singleton<Player>.Instance.prestige; i++)
        {
            percent += GetPercentIncreaseOfPoints(i);
        }

        return percent;
    }

    public int GetPercentIncreaseOfPoints(int prestige) => bonusPointsPercentageOnStart + prestige * bonusPointsPercentageByLevel;

    public void UpdateProgressInProductionPanel()
    {
        Singleton<ProductionPanel>.Instance.UpdateDevelopment(progress.value, points.text);
    }

    public void UpdateProgressInScientistsPanel()
    {
        Singleton<ScientistsPanel>.Instance.UpdateUnlockingCarProgress(progress.value, points.text);
    }

    /// <summary>
    /// Allows a reduction only while data.time is at least 1.2 seconds.
    /// </summary>
    public bool CanReduceTime() => data.time - reduceTimePerTimeIntervalPrice >= baseTimeReductionInSeconds;

    public long GetHireScientistPrice() => GetHireScientistPrice(data.numberOfScientists);

    /// <summary>
    /// 3000 for one scientist, then each extra one costs 1.3 times more, rounded at each step:
    /// 3000, 3900, 5070.
    /// </summary>
    private long GetHireScientistPrice(int numberOfScientists)
    {
        if (numberOfScientists == 1)
        {
            return 3000;
        }

        return Convert.ToInt64(GetHireScientistPrice(numberOfScientists - 1) * reduceTimePricePercentage);
    }

    /// <summary>
    /// The interval count is how many 0.2-second steps data.time has dropped from 7. Example: time
    /// 6.6 gives 2 intervals, so the price goes 7, 9, 12, rounded at each step.
    /// </summary>
    public long GetReduceTimePrice() => GetReduceTimePrice(Convert.ToInt32((startTime - data.time) / baseTimeReductionInSeconds));

    private long GetReduceTimePrice(int intervals)
    {
        if (intervals == 0)
        {
            return 7;
        }

        return Convert.ToInt64(GetReduceTimePrice(intervals - 1) * reduceTimePricePercentage);
    }

    public void ReduceTime()
    {
        data.time -= baseTimeReductionInSeconds;
        Save();
        AnalyticsEvents.EventsManagerMethods.OnScientistWorkTimeWasReduced();
    }

    public void HireScientist()
    {
        data.numberOfScientists++;
        UpdateCars();
        Save();
        AnalyticsEvents.EventsManagerMethods.OnScientistWasHired();
    }

    /// <summary>
    /// Shows one car object per scientist, in list order. Objects beyond the count are hidden.
    /// </summary>
    private void UpdateCars()
    {
        for (var i = 0; i < cars.Count; i++)
        {
            cars[i].SetActive(i < data.numberOfScientists);
        }
    }

    private void Save()
    {
        Singleton<Player>.Instance.SaveScientists(data);
    }

    /// <summary>
    /// Resets the scientist count and points but leaves data.time as it is.
    /// </summary>
    public void OnResetFactory()
    {
        data.numberOfScientists = 1;
        data.points = 0;
        Save();
    }

    /// <summary>
    /// Adds whole cycles' worth of points, including fractions of a cycle, for the offline seconds.
    /// Example: 70 seconds at 7 seconds per cycle and 4.5 points gives 45. Returns 0 if no car is
    /// in development.
    /// </summary>
    public int GetAndAddPointsInOfflineTime(int timeOffline)
    {
        if (!data.unlockingIsInProgress)
        {
            return 0;
        }

        var pointsAdded = Convert.ToInt32(timeOffline / data.time * GetPointsAdded());
        data.points += pointsAdded;
        // Makes the running AddPoints wait end at once so the bars reflect the new points.
        isNeedToFlash = true;
        return pointsAdded;
    }

    public string GetCarName()
    {
        return Singleton<Production>.Instance.GetHumanizedCarType(Singleton<Production>.Instance.cars
            .First(car => car.id == currentlyDevelopedCarId));
    }

    public Sprite GetCarSprite()
    {
        return Singleton<Production>.Instance.GetCarSprite(currentlyDevelopedCarId);
    }

    private bool CanDevelopNextCar()
    {
        return Singleton<Production>.Instance.CanDevelopAnyCar();
    }

    /// <summary>
    /// The shown text is a minus sign plus the amount, matching the decreasing points-to-go
    /// counter. The panel labels play only when that panel is visible.
    /// </summary>
    private void AddPointsAnimation(float points)
    {
        string value = "-" + points;
        AddPointsAnimation(pointsAdded, pointsAddingAnimation, value, pointsAddedInProductionPanelMove);

        if (Singleton<PanelManager>.Instance.IsPanelVisible(Panel.AllCars))
        {
            AddPointsAnimation(Singleton<ProductionPanel>.Instance.pointsAdded, Singleton<ProductionPanel>.Instance.pointsAddingAnimation, value,
                pointsAddedInScientistsPanelMove);
        }

        if (Singleton<PanelManager>.Instance.IsPanelVisible(Panel.Scientists))
        {
            AddPointsAnimation(Singleton<ScientistsPanel>.Instance.pointsAdded, Singleton<ScientistsPanel>.Instance.pointsAddingAnimation, value,
                pointsAddedInScientistsPanelMove);
        }
    }

    private void AddPointsAnimation(TextMeshProUGUI text, CanvasGroup canvasGroup, string value, Vector3 move)
    {
        // Moves the label back by the offset and then tweens it forward over one second, so it
        // ends where it started. It fades out during the second half.
        canvasGroup.transform.position -= move;
        canvasGroup.alpha = 1;
        text.text = value;
        canvasGroup.transform.DOBlendableMoveBy(move, 1f, false).SetEase(Ease.Linear);
        canvasGroup.DOFade(0, 0.5f).SetDelay(0.5f).SetEase(Ease.Linear);
    }
}
