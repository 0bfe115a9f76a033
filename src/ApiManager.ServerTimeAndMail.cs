/*
 * Fetches the server clock and the player's mailbox over HTTP with BestHTTP. Start sends one GET
 * and writes serverDateTime and Player.serverTimeOffsetInSeconds, the same two values the time
 * checks in the other ApiManager part write. UpdateMail loads the inbox into Player.mailModel,
 * runs the caller's callback, then loads it again to recount unread messages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BestHTTP;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;

public partial class ApiManager : Singleton<ApiManager> {
	private void Start() {
		// API: Server_time
		string URL = ApiHost + ApiModel;
		HTTPMethods method = HTTPMethods.Get;
		HTTPRequest request = new HTTPRequest(new Uri(URL), method, (req, resp) => {
			// A null response means the request got no answer, and then the stored time and offset
			// stay as they were.
			if (resp != null) {
				string jsonString = JObject.Parse(resp.DataAsText).ToString(Formatting.None);
				if (!jsonString.Equals("Incorrect length for infinity encoding")) {
					ServerDateTime serverDateTime = JsonConvert.DeserializeObject<ServerDateTime>(jsonString);
					this.serverDateTime = ParseDateTime.ParseToDateTime(serverDateTime.datetime);
					// Offset is server time minus device UTC in seconds; e.g. server 12:00:10 and
					// device 12:00:00 give +10, so a device running behind yields a positive
					// value.
					Player.serverTimeOffsetInSeconds = (this.serverDateTime - Player.DateTimeUtcNow()).Value.TotalSeconds;
				}
			}
		});
		request.Send();
	}
	
	private int _mailCount = 0;
	/// <summary>
	/// Counts messages whose readstatus is 0 after a fresh fetch, e.g. statuses 0, 1, 0 give 2; a
	/// failed fetch leaves _mailCount unchanged because the callback is skipped.
	/// </summary>
	private void UpdateMailCount() {
		GetNotificationInbox(() => {
			MailModels.UsermessageModel[] mailModel = Player.mailModel.usermessages;
			int count = 0;
			for (int i = 0; i < mailModel.Length; i++) {
				if (mailModel[i].readstatus == 0) {
					count++;
				}
			}
			_mailCount = count;
		});
	}

	/// <summary>
	/// After 5 seconds the panel appears only if the request is neither Finished nor in Error, the
	/// active scene is Game and the panel is not already visible, so it is never shown twice.
	/// </summary>
	private static IEnumerator ShowWaitingPanelIfNoResponse(HTTPRequest request) {
		yield return new WaitForSeconds(5f);
		if (request.State != HTTPRequestStates.Finished && request.State != HTTPRequestStates.Error) {
			if (SceneManager.GetActiveScene().name == "Game" && !Singleton<PanelManager>.Instance.IsPanelVisible(Panel.WaitingForServerResponse)) {
				Singleton<Loading>.Instance.ShowWaitingForServerResponsePanel(request.Uri.AbsolutePath);
			}
		}
	}

	#region API

	#region Micro
	public static string ApiHost = System.Environment.GetEnvironmentVariable("SECURITY_API_URL") ?? "https://api.example";
	public static string ApiModel = "/gameapi/v1/models/server.php";
	public static string ApiPurchase = "/gameapi/v1/models/purchase.php";
	public static string ApiNotifications = "/gameapi/v1/models/usermessage.php";
	public static string ApiLeaderboards = "/gameapi/v1/models/get_leaders.php";

	public class ServerDateTime {
		public string datetime = "2018-11-09 11:46:00 UTC";
		public long timestamp = 1498132253;
		public int timezone_offset = 3;
	}
	#endregion
	
	#endregion
	
	#region MailBox
	/// <summary>
	/// OnComplete runs only when IsServerError rejects nothing, after Player.mailModel is replaced,
	/// so a failed request never calls back.
	/// </summary>
	private void GetNotificationInbox(UnityAction OnComplete) {
		HTTPRequest request = new HTTPRequest(new Uri(ApiHost + ApiNotifications), HTTPMethods.Get, (req, resp) => {
			if (!IsServerError(resp)) {
				Player.mailModel = JsonConvert.DeserializeObject<MailModels>(resp.DataAsText);
				OnComplete();
			}
		});
		request.Send();
	}

	/// <summary>
	/// Two inbox requests run one after the other: the caller reacts to the first, then
	/// UpdateMailCount fetches again.
	/// </summary>
	public void UpdateMail(UnityAction OnComplete) {
		GetNotificationInbox(() => {
			OnComplete();
			UpdateMailCount();
		});
	}
	#endregion
}
