/*
 * Tracks whether the game can reach its server and reacts when it cannot. Once the save game has
 * loaded, it checks connectivity: offline starts polling, and online without a token registers the
 * player by nick. A successful registration stores the encrypted token and commits the save.
 * Failures show either a no-connection panel or an account-problem panel and report a known
 * problem. The isOnline flag is shared: it goes false when connection is lost or a wrong-date
 * server error occurs, and back to true once a check succeeds.
 */
using Newtonsoft.Json.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NoInternetConnection : Singleton<NoInternetConnection>
{
    [HideInInspector]
    public bool isOnline = true;

    private List<GameObject> GameObjectsWithNoInternetConnectionPanel = new List<GameObject>();
    /// <summary>
    /// Seconds between connectivity checks in the polling coroutine.
    /// </summary>
    private float checkInternetConnectionInterval = 1f;

	private void OnEnable()
	{
		// OnStart runs every time this event fires after the component is enabled.
		EventManager.AddListener("saveGameLoadingCompleted", OnStart);
		
	}

	private void OnStart()
	{
		InternetConnectionChecker.CheckConnection((isOn) => {

			if (!isOn)
			{
				OnNoInternetConnection(false);
			}
			else
			{
				if (Singleton<ApiManager>.Instance.HasToken())
				{
					isOnline = true;
				}
				else
				{
					// The first attempt asks for online data download; a "does not exist" reply
					// leads to one retry with false.
					OnPlayerDidNotReceiveTokenAfterImportingData(true);
				}
			}
		});	
	}

    private void OnServerError()
    {
		// Only the wrong-date branch marks the game offline; the account-problem branch leaves
		// isOnline as it is.
		if (ProblemWithServer.showWrongDateInformation)
		{
			Singleton<ProblemWithServer>.Instance.TryToShowPanel();

			isOnline = false;
			Singleton<ReportProblem>.Instance.ReportKnownProblem(Problem.WrongDateAndToken);
		}
		else
		{
			
			ShowProblemWithAccountPanel();
			Singleton<ReportProblem>.Instance.ReportKnownProblem(Problem.TokenInVersion102);
		}
		
	}

	private void ShowProblemWithAccountPanel()
	{
		Singleton<PanelManager>.Instance.ShowPanel(gameObject, string.Empty, Background.MediumOrange, Panel.ProblemWithAccount, true, Direction.Left, null, null, null, null, null, false, false, false, true);
		// The close button is hidden, so this panel cannot be dismissed with it.
		Singleton<PanelManager>.Instance.GetCloseButton(Panel.ProblemWithAccount).gameObject.SetActive(false);
	}
	 
    public void OnNoInternetConnection(bool showPanel = true)
	{
        if (showPanel)
        {
        TryToShowNoInternetConnectionPanel();
        }

        // Polling starts only on the change from online to offline, so repeated calls while
        // offline don't start extra coroutines.
        if (isOnline)
        {
            StartCoroutine(CheckInternetConnection());
        }

		isOnline = false;
	}

	private void OnPlayerDidNotReceiveTokenAfterImportingData(bool downloadDataOnline)
	{
		Singleton<ApiManager>.Instance.Register(Singleton<Player>.Instance.nick, downloadDataOnline, 
			(json) =>
			{
				JToken dataParsed = JObject.Parse(json.ToString());

				string authToken = (string)dataParsed.SelectToken("auth_token");

				// A missing or empty auth_token is handled as a server error, not as success.
				bool downloadData = !string.IsNullOrEmpty(authToken);
				if (downloadData)
				{
                    // Download auth token - success
                    Singleton<ApiManager>.Instance.SetAuthToken(XORCipher.Encrypt(authToken));
                    // Committed at once so the new token is persisted before anything else runs.
                    Singleton<SaveGame>.Instance.ForceInstantCommit();

					// On the retry path, with no online download, local progress is pushed to the
					// server instead.
					if (!downloadDataOnline)
					{
                        if (!string.IsNullOrEmpty(Singleton<Player>.Instance.countryCode))
                        {
                            Singleton<ApiManager>.Instance.SavePlayersCountryCode(Singleton<Player>.Instance.countryCode, 
                                null, 
                                () =>
                                {
                                    // Both callbacks clear the stored country code; this one also
                                    // reports a lost connection.
                                    Singleton<Player>.Instance.countryCode = string.Empty; 
                                    SaveGame.SaveString("countryCode", string.Empty, false);
                                    OnNoInternetConnection(true);
                                },
                                () =>
                                {
                                    Singleton<Player>.Instance.countryCode = string.Empty; 
                                    SaveGame.SaveString("countryCode", string.Empty, false);
                                });
                        }
                        Singleton<ApiManager>.Instance.SavePlayersEarnedMoney();
						Singleton<ApiManager>.Instance.SavePlayersFans();
						Singleton<ApiManager>.Instance.SavePlayersPrestige();
					}
				}
				else
				{
					OnServerError();
				}
			},
			() =>
			{
				// No internet connection

				OnNoInternetConnection(true);
			},
			(message) =>
			{
				// The retry passes false, so a second "does not exist" goes to OnServerError
				// rather than looping.
				if (message.Contains("does not exist") && downloadDataOnline)
				{
					OnPlayerDidNotReceiveTokenAfterImportingData(false);
				}
				else
				{
					OnServerError();
				}

			}
		);
	}

	private void TryToShowNoInternetConnectionPanel()
	{
		if (Singleton<PanelManager>.Instance.IsPanelVisible(Panel.NoInternetConnection))
		{
			return;
		}

		Singleton<PanelManager>.Instance.ShowPanel(gameObject, string.Empty, Background.MediumWithDollarsMoveObjectLeft, Panel.NoInternetConnection, true,
			   Direction.Left, (go) =>
			   {
				   go.transform.Find("Close").GetComponent<Button>().onClick.AddListener(() =>
				   {
					   Singleton<PanelManager>.Instance.TryToClosePanel(Panel.NoInternetConnection);
				   });
			   },
			   null, null, null, null, false, false, false, true);
	}

	private IEnumerator CheckInternetConnection()
	{
		bool connectionRestored = false;

		while (!connectionRestored)
		{
			// The lambda captures connectionRestored, so the loop ends on the first pass after a
			// positive result arrives.
			InternetConnectionChecker.CheckConnection((isOn) => {
				if (isOn)
				{
					isOnline = true;
					connectionRestored = true;
				}
			});

			// One check per interval, which is one second by default.
			yield return new WaitForSeconds(checkInternetConnectionInterval);
		}
	}
}
