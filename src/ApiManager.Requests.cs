/*
 * Public entry points for company, chat, minigame and error-report calls, built on the GET and
 * POST wrappers, plus two small checks. The callers' onTimeOut callbacks go into the wrappers'
 * transport-error slot. Their onError callbacks go into the server-error slot. The boolean
 * arguments choose the waiting-panel behaviour and, for POSTs, whether the request is retried
 * until delivered. The error report first waits for a screenshot before anything is sent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BestHTTP;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

public partial class ApiManager : Singleton<ApiManager>
{
	//  All Requests

	public void GetCompanyPasswordHash(string companyPublicKey, UnityAction<JObject> callback,
		UnityAction onTimeOut, UnityAction onError)
	{
		var arguments = new Dictionary<string, string>();

		// The arguments dictionary is empty, so GetUrlWithArguments receives no parameters;
		// showLoading and hideLoading are both true, so StopCurrentWaiting is called twice after
		// the response.
		var coroutine = Get(GetUrlWithArguments(ApiUrls.GetOrSetCompanyPasswordHash(companyPublicKey), arguments), callback,
			onTimeOut, onError, true, true);
		StartCoroutine(coroutine);
	}

	public void GetCompany(string companyPublicKey, UnityAction<JObject> callback, UnityAction onTimeOut, UnityAction onError)
	{
		// Uses the GET defaults: the waiting panel is scheduled and stopped after the response.
		var coroutine = Get(ApiUrls.GetOrModifyCompany(companyPublicKey), callback, onTimeOut, onError);
		StartCoroutine(coroutine);
	}

	public void ModifyCompanyDescripotion()
	{
	}

	public void GetOrAddCompanyChatMessage(UnityAction<JObject> callback, UnityAction onTimeOut, UnityAction onError)
	{
		// showLoadingForever is true, so this GET neither schedules nor stops the waiting panel.
		var coroutine = Get(ApiUrls.GetOrAddCompanyChatMessage(), callback, onTimeOut, onError,
			false, false, true);
		StartCoroutine(coroutine);
	}
	
	public void SetMinigameResults(int maxChineseBeaten, UnityAction callback, UnityAction onTimeOut, UnityAction onError)
	{
		var body = new JObject 
			{
				{"ChineseSimplified", maxChineseBeaten}
			};
		// A plain UnityAction error callback selects the Post overload with guaranteedSuccess
		// defaulting to true, so results are re-sent after reconnecting or timing out.
		var coroutine = Post(ApiUrls.SetMiniGameResults(Player.Instance.company), body.ToString(Formatting.Indented), callback, onTimeOut, onError, true);
		StartCoroutine(coroutine);
	}

	public IEnumerator AddErrorReport(string description, string dataDump, UnityAction callback = null,
		UnityAction onTimeOut = null, UnityAction onError = null, bool requiresCompanyAuth = false)
	{
		ReportProblem.Instance.TakeScreenshot();
		var checkIntervalSeconds = 0.1f;
		// Polls every 0.1 seconds until the screenshot is saved; if it never is, the report is
		// never sent.
		while (!ReportProblem.Instance.WasScreenshotSaved())
			yield return new WaitForSeconds(checkIntervalSeconds);

		var body = new JObject
			{
				{"nick", Player.Instance.nick},
				{"description", description},
				{"data_dump", dataDump},
				{"screenshot", ReportProblem.Instance.GetScreenshot()}
			};
		// requiresCompanyAuth lands in Post's showLoading slot, so it only decides whether the
		// waiting panel appears; guaranteedSuccess is false, so there are no retries.
		var coroutine = Post(ApiUrls.AddErrorReport(), body.ToString(Formatting.None), callback, onTimeOut, onError,
			requiresCompanyAuth, false);
		StartCoroutine(coroutine);
	}

	//  Disputes

	private bool IsRefundUrl(string url)
	{
		// Case-sensitive substring match anywhere in the URL, query included.
		var matches = url.Contains("admin_overrides");
		return matches;
	}

	public bool HasToken()
	{
		// Checks only that a stored, still-encrypted token string exists; it is not decrypted or
		// validated.
		return !String.IsNullOrEmpty(authToken);
	}
	
}
