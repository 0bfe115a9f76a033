/*
 * Drives the nickname registration screen. Awake wires the input field and Confirm button, may
 * show a cloud-save panel, and replaces the error label with a terms notice. A click trims and
 * pre-checks the nick, then calls ApiManager.Register. A returned auth token either loads the Game
 * scene or, when no congratulations object is assigned, updates the current player's nick and
 * stats in place. Failures go back into the shared error label, and a five-second timer shows a
 * waiting indicator if no reply has arrived.
 */
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Newtonsoft.Json.Linq;


public class LoginManager : Singleton<LoginManager>
{
	public InputField nickInputField;

	public GameObject congratulations;

	public GameObject description;

	public TextMeshProUGUI errorText;

	public GameObject waitingForServerResponse;

	public Button submitButton;

	public GameObject loadingText;

	public GameObject backgroundColor;

	public GameObject loadingFromCloud;

	private bool networkError;

	private bool requestInProgress;

	private bool loggedInWithOldVersion;

	private void Awake()
    {
		// A missing congratulations object selects the nick-change flow, which also skips the
		// cloud panel below.
		loggedInWithOldVersion = (congratulations == null);
		nickInputField.characterLimit = 16;
		nickInputField.onEndEdit.AddListener(delegate
		{
			// networkError is set by every ShowNickError call, so editing clears shown errors but
			// never the terms notice.
			if (networkError)
			{
				errorText.text = string.Empty;
			}
		});
		submitButton.onClick.AddListener(delegate
		{
			errorText.text = string.Empty;
			ProcessRegistrationClick();
		});
		if (Singleton<SaveGameCloud>.Instance.saveGameIsAvailable && !loggedInWithOldVersion)
		{
			ShowLoadingFromCloudPanel();
		}
		StartCoroutine(ShowPrivacyPolicyMessage());
	}

	private IEnumerator ShowPrivacyPolicyMessage()
	{
		gameObject.AddComponent<AppearanceOfText>();
		errorText.gameObject.AddComponent<OpenHyperlinks>();

		// Waits one frame so the AppearanceOfText component added above has a frame to initialize
		// before its fonts are read.
		yield return null;

		errorText.gameObject.SetActive(true);
		errorText.color = SharedData.NAVY_BLUE;
		errorText.font = Singleton<AppearanceOfText>.Instance.exoRegularFontAsset;
		errorText.text = "By clicking Confirm you accept our " + OpenHyperlinks.GetLink(OpenHyperlinks.termsAndConditionsUrl, "Terms and Conditions") + " and " + OpenHyperlinks.GetLink(OpenHyperlinks.privacyPolicyUrl, "Privacy Policy");

		yield break;
	}

	public void ProcessRegistrationClick()
		{
			// The field is rewritten with the trimmed text. For example, "  ab " becomes "ab",
			// fails the length check (2 < 3), and the field shows "ab".
			string nick = nickInputField.text.Trim();
			nickInputField.text = nick;
			bool preValidNick = PreValidateNick(nick);
			if (!preValidNick)
			{
				return;
			}

			InitiateRegistration(nick);
		}

	private bool PreValidateNick(string nick)
	{
		if (nick.Length < 3)
		{
			ShowNickIsTooShortError();
			return false;
		}
		if (!RegexConstantsAndFunction.NameIsCorrect(nick))
		{
			ShowInvalidNickFormatError();
			return false;
		}
		return true;
	}

	private void InitiateRegistration(string nick)
		{
			nickInputField.interactable = false;
			submitButton.interactable = false;
			// False means no reply yet. Every Register callback sets it to true, which stops the
			// five-second check from showing the waiting indicator.
			requestInProgress = false;
		StartCoroutine(CheckIfRequestTakesTooLong());
			Singleton<ApiManager>.Instance.Register(nick, false, delegate (JObject rawJSON)
		{
			// The response is parsed again from its text before the auth_token and errors fields
			// are read.
			JToken jtokenJSON = JObject.Parse(rawJSON.ToString());
			string token = (string)jtokenJSON.SelectToken("auth_token");

			if (!string.IsNullOrEmpty(token))
			{
				if (loggedInWithOldVersion)
				{
					// The old-version flow keeps the controls disabled and stays on this screen.
					OnChangeOfNick(nick, token);
				}
				else
				{
					EventManager.TriggerEvent<string, string>("registered", nick, token);
					LoadGameScene();
				}
			}
			else
			{
				// Without a token, the errors text picks the message: any reply containing
				// "already exists" reports the nick as taken.
				string errorMessage = (string)jtokenJSON.SelectToken("errors");
				ProcessBackendError(errorMessage);
			}
			requestInProgress = true;
			waitingForServerResponse.SetActive(false);
		}, delegate
		{
			// Only the two failure callbacks re-enable the input and button for another try.
			ShowCheckYourInternetConnectionError();
			requestInProgress = true;
			waitingForServerResponse.SetActive(false);
			nickInputField.interactable = true;
			submitButton.interactable = true;
		}, delegate (string errorMessage)
		{
			ShowConnectionError(errorMessage);
			requestInProgress = true;
			waitingForServerResponse.SetActive(false);
			nickInputField.interactable = true;
			submitButton.interactable = true;
		});
	}

	private IEnumerator CheckIfRequestTakesTooLong()
	{
		// A reply within five seconds leaves the indicator hidden. A later reply hides it again.
		yield return new WaitForSeconds(5f);
		if (!requestInProgress)
		{
			waitingForServerResponse.SetActive(true);
			waitingForServerResponse.GetComponent<Animator>().SetBool("Slow pulse", true);
		}
	}

	private IEnumerator ContinueLoadingGameInNextFrame()
    {
		// The one-frame delay lets the loading text activated by LoadGameScene render before the
		// synchronous scene load.
		yield return null;
		SceneManager.LoadScene("Game");
	}

	private void LoadGameScene()
		{
			loadingText.SetActive(true);
			congratulations.SetActive(false);
			description.SetActive(false);
			errorText.gameObject.SetActive(false);
			nickInputField.gameObject.SetActive(false);
			submitButton.gameObject.SetActive(false);
			StartCoroutine(ContinueLoadingGameInNextFrame());
		}

	private void OnChangeOfNick(string nick, string token)
		{
			Singleton<PanelManager>.Instance.TryToClosePanel(Panel.ProblemWithAccount);
			// The token is stored XOR-encrypted, and the new nick is saved locally before the
			// player's data is resent.
			Singleton<ApiManager>.Instance.SetAuthToken(XORCipher.Encrypt(token));
			Singleton<Player>.Instance.nick = nick;
			SaveGame.SaveString("nick", nick, false);
			Singleton<ApiManager>.Instance.SavePlayersCountryCode(Singleton<Player>.Instance.countryCode, null, delegate
		{
			// Both country-code callbacks clear the stored code. This one also reports a lost
			// connection to NoInternetConnection.
			Singleton<Player>.Instance.countryCode = string.Empty;
			SaveGame.SaveString("countryCode", string.Empty, false);
            Singleton<NoInternetConnection>.Instance.OnNoInternetConnection(true);
        }, delegate
		{
			Singleton<Player>.Instance.countryCode = string.Empty;
			SaveGame.SaveString("countryCode", string.Empty, false);
		});
			// Earned money, fans and prestige are pushed to the server without waiting for the
			// country-code call.
			Singleton<ApiManager>.Instance.SavePlayersEarnedMoney();
			Singleton<ApiManager>.Instance.SavePlayersFans();
			Singleton<ApiManager>.Instance.SavePlayersPrestige();
		}

	private void ShowNickError(string error)
		{
			errorText.color = Color.red;
			errorText.font = Singleton<AppearanceOfText>.Instance.exoBoldFontAsset;
			errorText.text = error;
			errorText.gameObject.SetActive(true);
			// This flag marks the label as holding an error, so HideError and the end-edit
			// listener may clear it.
			networkError = true;
		}

	private void ShowConnectionError(string error)
		{
			ProcessBackendError(error);
		}

	private void ProcessBackendError(string errors)
	{
		// Anything other than the "already exists" substring, including a connection error
		// message, shows the generic server-problem text.
		if (errors.Contains("already exists"))
		{
			ShowNickAlreadyExistsError();
		}
		else
		{
			ShowUnknownNickError();
		}
	}

	private void ShowUnknownNickError()
	{
		// The Polish sentences in these methods are lookup keys passed to
		// LocalizationManager.GetTextTranslation.
		ShowNickError(LocalizationManager.GetTextTranslation("Wystąpił problem z serwerem. Spróbuj ponownie za chwilę."));
	}

	private void ShowNickAlreadyExistsError()
	{
		ShowNickError(LocalizationManager.GetTextTranslation("Ten nick jest już zajęty."));
	}

	private void ShowInvalidNickFormatError()
	{
		ShowNickError(LocalizationManager.GetTextTranslation("Nick może zawierać tylko litery i cyfry."));
	}

	private void ShowCheckYourInternetConnectionError()
	{
		ShowNickError(LocalizationManager.GetTextTranslation("Sprawdź czy jesteś połączony z internetem."));
	}

	private void ShowNickIsTooShortError()
	{
		ShowNickError(LocalizationManager.GetTextTranslation("Nick powinien składać się przynajmniej z 3 znaków."));
	}

	public void HideError()
	{
		if (networkError)
		{
			errorText.gameObject.SetActive(false);
			networkError = false;
		}
	}

	public void HideLoadingFromCloudPanel()
	{
		backgroundColor.SetActive(true);
		loadingFromCloud.SetActive(false);
	}

	public void ShowLoadingFromCloudPanel()
	{
		backgroundColor.SetActive(false);
		loadingFromCloud.SetActive(true);
	}

	public void LoadDataFromCloud()
	{
		// The cloud save is loaded before the scene switch so the Game scene starts from it.
		Singleton<SaveGameCloud>.Instance.Load();
		HideLoadingFromCloudPanel();
		LoadGameScene();
	}
}
