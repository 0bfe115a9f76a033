// The Game scene's shop, settings, menus, tutorial and testing objects, as the scene wired them: the side menus' and the
// top bar's buttons open their panels (Menu, TopBar), the crystal shop and the free-crystals button (BuyingCrystalsPanel),
// the great offer's button (GreatOfferPanel), the settings button (SettingsPanel), the tutorial's skip button, and the
// testing panel: its toggles and buttons (Testing) and the FPS display. Notifications schedules the local notifications
// that SaveGame asks for on pause.
using UnityEngine;
using UnityEngine.UI;

public static partial class GameScene
{
	private static void BuildServices()
	{
		Root<Notifications>("Notifications");

		Menu menu = Find<Menu>("Menu");
		Wire("Menu/Left menu/Production button", menu.ProductionButton);
		Wire("Menu/Left menu/Raw materials button", menu.RawMaterialsButton);
		Wire("Menu/Left menu/Human resources button", menu.HumanResourcesButton);
		Wire("Menu/Left menu/Bonuses button", menu.BonusesButton);
		Wire("Menu/Right menu/Tasks button", menu.TasksButton);
		Wire("Menu/Right menu/Daily login button", menu.DailyLoginButton);
		Wire("Menu/Right menu/Achievements button", menu.AchievementsButton);
		Wire("Menu/Right menu/Mailbox button", menu.MailboxButton);
		Wire("Menu/Right menu/Map button", menu.MapButton);
		Wire("Menu/Left menu hidden button", menu.MoveLeftPanel);
		Wire("Menu/Left menu visible button", menu.MoveLeftPanel);
		Wire("Menu/Right menu button", menu.MoveRightPanel);

		BuyingCrystalsPanel shop = Find<BuyingCrystalsPanel>("Buying crystals");
		Wire("Top bar/Crystals container/Buy button image", shop.Show);
		Wire("Free crystals button", shop.FreeCrystalsButtonWasPressed);
		Wire("Free crystals button", shop.FreeCrystals);
		Wire("Great offer/Great offer button", Find<GreatOfferPanel>("Great offer panel").ShowPanel);

		SettingsPanel settings = Child<SettingsPanel>("Settings", canvas);
		GameObject settingsButton = Child("Settings button", canvas);
		settingsButton.AddComponent<Image>();
		settingsButton.AddComponent<Button>().onClick.AddListener(() => settings.ShowPanel(true));

		Wire("Tutorial/Skip button", Find<Tutorial>("Tutorial").Skip);

		BuildTesting(Find<Testing>("Testing"));
	}

	// The testing panel opens from its own button; its toggles and buttons call Testing, as the scene wired them.
	private static void BuildTesting(Testing testing)
	{
		GameObject container = testing.buttonsContainer;
		Child<Image>("Testing button", testing.gameObject).gameObject.AddComponent<Button>().onClick.AddListener(() => container.SetActive(!container.activeSelf));
		testing.hideShowButtonsButtons.onClick.AddListener(testing.HideShowButtons);
		testing.shorterTimeToggle.onValueChanged.AddListener(_ => testing.SetShorterTime());
		testing.singleTapToggle.onValueChanged.AddListener(_ => testing.SetSingleTap());
		testing.dailyLoginShorterTimeToggle.onValueChanged.AddListener(_ => testing.DailyLoginShorterTime());
		testing.serverErrorToggle.onValueChanged.AddListener(_ => testing.SetServerError());
		testing.overUIToggle.onValueChanged.AddListener(_ => testing.ButtonsOverUI());
		TestingButton(container, "Add day", testing.AddDay);
		TestingButton(container, "Change shifts", testing.ChangeShifts);
		TestingButton(container, "Build all stands", testing.BuildAllStands);
		TestingButton(container, "Upgrade stands", testing.UpgradeStands);
		TestingButton(container, "Add cars", () => testing.AddCars(5));
		TestingButton(container, "Sell cars", () => testing.SellCars(5));
		TestingButton(container, "Add money", () => testing.AddMoney(1000000));
		TestingButton(container, "Subtract money", () => testing.SubtractMoney(1000000));
		TestingButton(container, "Add crystals", () => testing.AddCrystals(1000));
		TestingButton(container, "Add prestige", testing.AddPrestige);
		TestingButton(container, "Add available training", testing.AddAvailableTraining);
		TestingButton(container, "Employ all workers", testing.EmployAllWorkers);
		TestingButton(container, "Move top bar", testing.MoveTopBar);
		TestingButton(container, "Reset savegame", testing.ResetSavegame);
		TestingButton(container, "Powerups", testing.Powerups);
		TestingButton(container, "Toggle API", testing.ToggleApi);
		TestingButton(container, "Add company points", () => testing.AddCompanyPoints(100));
		Slider timeScale = Child<Slider>("Time scale", container);
		timeScale.maxValue = 10f;
		timeScale.value = Time.timeScale;
		timeScale.onValueChanged.AddListener(testing.SetTimeScale);
		Text fps = Child<Text>("FPS display", container);
		fps.gameObject.AddComponent<FPSDisplay>().fpsPlaceholder = fps.gameObject;
	}

	private static void TestingButton(GameObject container, string name, UnityEngine.Events.UnityAction action)
	{
		GameObject go = Child(name, container);
		go.AddComponent<Image>();
		go.AddComponent<Button>().onClick.AddListener(action);
		Child<Text>("Text", go).text = name;
	}
}
