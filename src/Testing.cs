/*
 * A developer test panel: a singleton behaviour whose buttons and toggles change game state
 * directly, such as the clock, money, stands, parked cars, workers and the API target, and whose
 * public flags mirror toggle states. Start hides the button container, shows which API target is
 * active and adds extra buttons built from prefabs, each wired to a handler. Some handlers reload
 * a scene and then call Player Load. Update refreshes the frame-rate label every frame.
 */
using DG.Tweening;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Testing : Singleton<Testing>
{
    public GameObject buttonsContainer;
    public Text fps;
    public Button hideShowButtonsButtons;
    public Text hideShowButtonsText;
    public Toggle shorterTimeToggle;
    public Toggle singleTapToggle;
    public Toggle dailyLoginShorterTimeToggle;
    public Toggle serverErrorToggle;
    public Toggle overUIToggle;
    public Text apiText;

    public const float apiDelay = 10f;

    /// <summary>
    /// Static copy of the shorter-time toggle, written only by SetShorterTime together with
    /// shorterTime.
    /// </summary>
    public static bool isDelayForApiOn;
    public const bool ignoreServerTime = false;

    bool hideShowButtons = false;

    [HideInInspector]
    public bool shorterTime;

    [HideInInspector]
    public bool singleTap;

    [HideInInspector]
    public bool dailyLoginShorterTime;

    [HideInInspector]
    public bool serverError;

    [HideInInspector]
    public int companyPoints;

    void Start()
	{
		buttonsContainer.SetActive(false);

        // The label reads "stage" or "prod" from the static flag that ToggleApi flips and
        // OnGameWasStarted clears.
        apiText.text = ApiManager.stage ? "stage" : "prod";
        
        AddInstantiatedButtons();
    }

	void AddInstantiatedButtons()
	{
        AddButton("Remove sounds of buttons", Singleton<Sounds>.Instance.RemoveSoundsOfButtons);
        AddButton("Release pool", Singleton<Sounds>.Instance.ReleasePool);
        AddButton("Remove auth token", () => {
            Singleton<SaveGame>.Instance.Remove("authToken");
        });

        AddButton("Unlock all cars", UnlockAllCars);
        // Integer division by zero throws a DivideByZeroException when this button is pressed.
        AddButton("Error", () => {
            int divisor = 0;
            int value = 0;
            value /= divisor;
        });
    }

	void AddButton(string name, UnityEngine.Events.UnityAction function)
	{
		// The prefab is found by the button's label, so each name passed to AddButton must match
		// an asset under Panels/Testing buttons. It is parented to the same Container child that
		// HideShowButtons walks.
		GameObject obj = Resources.Load("Panels/Testing buttons/" + name) as GameObject;
		Button button = Instantiate(obj, transform.Find("Container")).GetComponent<Button>();
        button.onClick.AddListener(function);
    }

    #region Buttons 1

    public void AddDay()
    {
        // Moves the player's clock forward a full day, then runs the same worker updates as a
        // shift change.
        Singleton<Player>.Instance.dateTime = Singleton<Player>.Instance.dateTime.AddHours(24);
        OnAddedTime();
    }

    void OnAddedTime()
    {
        // Both worker routines run as coroutines on this object with an argument of 0.
        this.StartCoroutine(Singleton<HumanResources>.Instance.PayToWorkers(0));
        this.StartCoroutine(Singleton<HumanResources>.Instance.AddAvailableTrainingToWorkers(0));
    }

    public void ChangeShifts()
    {
        // Eight hours, one shift, before the same follow-up as AddDay.
        Singleton<Player>.Instance.dateTime = Singleton<Player>.Instance.dateTime.AddHours(8);
        OnAddedTime();
    }

    public void HideShowButtons()
    {
        hideShowButtons = !hideShowButtons;
        // The label names the next action, so it reads "Show buttons" while the buttons are
        // hidden.
        hideShowButtonsText.text = hideShowButtons ? "Show buttons" : "Hide Buttons";
        // Only direct children of Container that carry a Button or Toggle are switched. The
        // hide/show button itself is skipped so it stays visible and can be pressed again.
        foreach (Transform t in gameObject.transform.Find("Container"))
        {
            if (t.GetComponent<Button>() != null || t.GetComponent<Toggle>() != null)
            {
                if (t != hideShowButtonsButtons.transform) t.gameObject.SetActive(!hideShowButtons);
            }
        }
    }

    public void ResetSavegame()
    {
        // The save is cleared before the Register scene is requested.
        SaveGame.ClearSavedGame();
        SceneManager.LoadScene("Register");
    }

    public void Powerups()
    {
        PowerupsController.isTestingMode = true;
        SceneManager.LoadScene("Game");

        // In Unity, LoadScene finishes on the next frame, so Player Load runs before the scene
        // switch.
        Singleton<Player>.Instance.Load();
    }

    #endregion

    #region Buttons 2

    public void UpgradeStands()
    {
        foreach (Stand stand in Singleton<ProductionController>.Instance.stands)
        {
            stand.UpgradingCompleted();
        }
    }

    public void BuildAllStands()
    {
        foreach (Stand stand in Singleton<ProductionController>.Instance.stands)
        {
            // Only stands in the Available or Hidden state are built; stands in any other state
            // are left alone.
            if (stand.state == StandState.Available || stand.state == StandState.Hidden) stand.BuildingCompleted();
        }
    }

    public void AddCars(int counterLimit)
    {
        StartCoroutine(NotImmediatelyAddCars(counterLimit));
    }

    IEnumerator NotImmediatelyAddCars(int counterLimit)
    {
        float delay = 1f;
        // Iterations with no free parking spot neither add a car nor wait. For example, a limit of
        // 5 with 2 free spots adds 2 cars over about 2 seconds.
        for (int i = 0; i < counterLimit; i++)
        {
            if (Singleton<Parking>.Instance.HasFreeParkingSpots())
            {
                // The data is set on the Subassembly component of the prefab and handed to
                // CreateParkingCar as the reference for the new car.
                Subassembly subassemblyReference = Singleton<Subassemblies>.Instance.subassemblyPrefab.GetComponent<Subassembly>();
                subassemblyReference.data = new SubassemblyData();
                subassemblyReference.data.carInformation = Singleton<Production>.Instance.currentlyManufacturedCar;
                Singleton<Parking>.Instance.CreateParkingCar(subassemblyReference);
                yield return new WaitForSeconds(delay);
            }
        }
    }

    public void SellCars(int counterLimit)
    {
        StartCoroutine(NotImmediatelySellCars(counterLimit));
    }

    IEnumerator NotImmediatelySellCars(int counterLimit)
    {
        float delay = 1f;
        for (int i = 0; i < counterLimit; i++)
        {
            ParkingCar car = Singleton<Parking>.Instance.GetRandomCar();
            // Selling stops early once no car is left, rather than spending the remaining
            // iterations.
            if (car != null)
            {
                Singleton<CarSeller>.Instance.SellCar(car);
                yield return new WaitForSeconds(delay);
            }
            else break;
        }
    }

    public void ToggleApi()
    {
        ApiManager.stage = !ApiManager.stage;
        SceneManager.LoadScene("Game");
        Singleton<Player>.Instance.Load();
    }

    #endregion

    #region Buttons 4

    public void AddAvailableTraining()
    {
        Singleton<HumanResources>.Instance.AddAvailableTrainingForAllWorkers(10);
    }

    public void EmployAllWorkers()
    {
        // A fresh candidate pool is generated only when it is empty.
        if (HumanResources.data.notEmployedWorkers.Count == 0) Singleton<HumanResources>.Instance.NewNotEmployedWorkers();

        // For stand numbers 1 to numberOfStands, this hires the first candidate whose stand name
        // matches that stand. First needs a match for every stand and for the "Konserwator" hire
        // below.
        for (int i = 0; i < Singleton<ProductionController>.Instance.numberOfStands; i++)
        {
            Singleton<HumanResources>.Instance.EmployWorker(HumanResources.data.notEmployedWorkers.First(worker => worker.workInformation.standName == Singleton<ProductionController>.Instance.stands.First(stand => stand.number == i + 1).standName));
        }

        Singleton<HumanResources>.Instance.EmployWorker(HumanResources.data.notEmployedWorkers.First(worker => worker.workInformation.standName == "Konserwator"));
    }

    #endregion

    #region Buttons 5

    public void DailyLoginShorterTime()
    {
        dailyLoginShorterTime = dailyLoginShorterTimeToggle.isOn;
        Singleton<DailyLogin>.Instance.AddNewDataToRewardsTable(false, default);
        Singleton<DailyLogin>.Instance.UpdateNearestTimeAfterPlayerCanAcceptReward(true);
    }

    #endregion

    #region Buttons 9

    public void AddMoney(int v)
    {
        Player.AddMoney(v);
    }

    public void SubtractMoney(int v)
    {
        Player.SubtractMoney(v);
    }

    public void AddCrystals(int v)
    {
        Player.AddCrystals(v, AnalyticsEvents.SourceOfCrystalEarnings.Testing);
    }

    public void AddPrestige()
    {
        Player.AddPrestige();
    }

    public void AddCompanyPoints(int v)
    {
        // Company points are only stored in this field.
        companyPoints += v;
    }

    #endregion

    #region Buttons 10

    public void UnlockAllCars()
    {
        // Prestige is raised to 10 before development of every car is ended with a delay argument
        // of 0.
        Player.SetPrestige(10);

        List<CarInformation> cars = Singleton<Production>.Instance.cars;
        foreach (var car in cars)
        {
            this.StartCoroutine(Singleton<Production>.Instance.EndDevelopmentCoroutine(car.id, 0));
        }
    }

    #endregion

    #region Buttons 12

    public void SetSingleTap()
    {
        singleTap = singleTapToggle.isOn;
    }

    public void SetShorterTime()
    {
        shorterTime = shorterTimeToggle.isOn;
        isDelayForApiOn = shorterTime;
    }

    public void SetServerError()
    {
        serverError = serverErrorToggle.isOn;
    }

    #endregion

    #region Buttons 15

    public void ButtonsOverUI()
    {
        // In Unity UI the last sibling is drawn on top, so this puts the panel above or below the
        // other UI.
        if (overUIToggle.isOn) transform.SetAsLastSibling();
        else transform.SetAsFirstSibling();
    }

    public void SetTimeScale(float value)
    {
        // Scales Time.deltaTime for the whole game: 0 pauses it and 2 runs it at double speed.
        Time.timeScale = value;
    }

    public void MoveTopBar() {
		float moveRange = 140;// 30 pixels is height basic ui, 100 pixeli is height TopBar, 10 pixeli is distance from TopBar do BasicUi (range)
		// Each press moves the top bar down another 140 units, so repeated presses add up.
		Singleton<TopBar>.Instance.gameObject.GetComponent<RectTransform>().anchoredPosition -= new Vector2(0, moveRange);
	}

	#endregion

	void Update()
	{
		// The smoothed frame time is inverted and truncated, so a frame time of 0.0167 seconds
		// shows 59.
		fps.text = ((int)(1.0F / Time.smoothDeltaTime)).ToString();
	}

    public static void OnGameWasStarted()
    {
        // Switches the API target back to production when the game starts.
        ApiManager.stage = false;
    }

    public static bool ShouldShowGamesOfferFaster()
    {
        // Always returns false.
        return false;
    }
}
