// The Register scene, built as its scene file held it: a first run enters the nick here (LoginManager),
// registers on the game server, and goes on to the Game scene. The managers that hear "registered"
// (Player, ApiManager), keep what they hear (SaveGame) and tell whether the game is online (NoInternetConnection)
// are in the scene with it.
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class RegisterScene
{
	[SceneBuilder(2, "Register")]
	public static void Build()
	{
		new GameObject("EventManager").AddComponent<EventManager>();
		new GameObject("SaveGame").AddComponent<SaveGame>();
		new GameObject("Player").AddComponent<Player>();
		new GameObject("ApiManager").AddComponent<ApiManager>();
		new GameObject("InternetConnectionChecker").AddComponent<InternetConnectionChecker>();
		// Disabled: it tells the registration that the game is online, and checks the token only in the Game scene.
		new GameObject("NoInternetConnection").AddComponent<NoInternetConnection>().enabled = false;
		// ApiManager's no-internet path stops the waiting for the server (Loading; disabled: its Start shows the Game
		// scene's loading panel and rails) and reports a check that failed (ReportProblem).
		new GameObject("Loading").AddComponent<Loading>().enabled = false;
		new GameObject("ReportProblem").AddComponent<ReportProblem>();
		// The Play Games user is signed in at start: the cloud save is read, and LoginManager asks whether to load it.
		new GameObject("SaveGameCloud").AddComponent<SaveGameCloud>().OnSignIn();

		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();

		GameObject canvas = new GameObject("Canvas");
		canvas.AddComponent<Canvas>();
		canvas.AddComponent<CanvasScaler>();

		GameObject login = Child("Login", canvas);
		GameObject backgroundColor = Child("Background color", login);
		backgroundColor.AddComponent<Image>();
		GameObject congratulations = Text("Congratulations", login, null);
		congratulations.AddComponent<Localize>().mTerm = "Gratulacje!";
		GameObject description = Text("Description", login, "Enter your nick");
		InputField nick = Child("Nick input field", login).AddComponent<InputField>();
		GameObject error = Text("Error text", login, null);
		error.SetActive(false);
		Button submit = Child("Submit button", login).AddComponent<Button>();
		Text("Text", submit.gameObject, "Confirm");
		GameObject waiting = Text("Waiting for server response", login, "...");
		waiting.AddComponent<Animator>();
		waiting.SetActive(false);
		GameObject loadingText = Text("Loading text", login, "Loading...");
		loadingText.SetActive(false);

		GameObject loadingFromCloud = Child("Loading from cloud", login);
		Text("Question", loadingFromCloud, "Load the game saved in the cloud?");
		Button load = Child("Load button", loadingFromCloud).AddComponent<Button>();
		Text("Text", load.gameObject, "Load");
		Button cancel = Child("Cancel button", loadingFromCloud).AddComponent<Button>();
		Text("Text", cancel.gameObject, "Cancel");
		loadingFromCloud.SetActive(false);

		LoginManager loginManager = login.AddComponent<LoginManager>();
		loginManager.nickInputField = nick;
		loginManager.congratulations = congratulations;
		loginManager.description = description;
		loginManager.errorText = error.GetComponent<TextMeshProUGUI>();
		loginManager.waitingForServerResponse = waiting;
		loginManager.submitButton = submit;
		loginManager.loadingText = loadingText;
		loginManager.backgroundColor = backgroundColor;
		loginManager.loadingFromCloud = loadingFromCloud;
		load.onClick.AddListener(loginManager.LoadDataFromCloud);
		cancel.onClick.AddListener(loginManager.HideLoadingFromCloudPanel);
	}

	private static GameObject Child(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	private static GameObject Text(string name, GameObject parent, string text)
	{
		GameObject go = Child(name, parent);
		go.AddComponent<TextMeshProUGUI>().text = text;
		return go;
	}
}
