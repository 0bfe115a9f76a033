/*
 * Sends POST, GET, PATCH, PUT and DELETE requests whose success callback takes a JSON array and
 * which also accept a callback for an outdated app version. Each starts the 2-second watchdog,
 * sets the JSON content type, optionally waits a fixed test delay, and sends without yielding on
 * the request. The completion callback goes to a HandleResult overload that checks for HTTP 426
 * before the usual error and success handling. Variants without a JObject set RawData to null and
 * send no body. None of these requests attaches the auth token.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BestHTTP;
using BestHTTP.JSON;
using DG.Tweening;
using Firebase.Analytics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.Events;

#region API for InstantCash

/// <summary>
/// This class handling the main api to be used in the app. This class
/// contains delegates which will update the Api response, errors. Any
/// user(s) can subscribe to these events to handle the communication to the
/// backend.
/// </summary>
public partial class ApiManager : Singleton<ApiManager>
{
	/// <summary>
	/// This function creates and sends the HTTPRequest object. It
	/// requires below mentioned parameters:
	/// Authorization: Auth token for backend.
	/// method: Http method(POST)
	/// APi end point:That is the path you want to call.
	/// raw data : That is the parameter object which you want to send.
	/// </summary>
	public IEnumerator PostRequest(JObject rawData, string endPoint, UnityAction<JArray> OnSuccessUnityAction, UnityAction OnRequestError, UnityAction OnServerError, UnityAction incorrectMobileVersion)
	{
		// Compact serialization; the indented variants below differ only in the whitespace sent.
		string jsonString = rawData.ToString(Formatting.None);
		var bytes = System.Text.Encoding.UTF8.GetBytes(jsonString);
		HTTPRequest httpRequest = new HTTPRequest(new Uri(GetUrl(endPoint)), HTTPMethods.Post, (originalRequest, response) =>
		{
			// The response is passed along so HandleResult can inspect the status code before the
			// shared handling.
			HandleResult(originalRequest, response, OnSuccessUnityAction, OnRequestError, OnServerError, incorrectMobileVersion);
		});
		StartCoroutine(CheckIfRequestTakesTooLong(httpRequest));
		httpRequest.AddHeader(headerContent_type, contentApplication_json);
		httpRequest.RawData = bytes;
		if (Testing.isDelayForApiOn)
		{
			yield return new WaitForSeconds(10);
		}
		httpRequest.Send();
	}

	public IEnumerator PostRequest(string endPoint, UnityAction<JArray> OnSuccessUnityAction, UnityAction OnRequestError,
	UnityAction OnServerError, UnityAction incorrectMobileVersion)
	{
		HTTPRequest httpRequest = new HTTPRequest(new Uri(GetUrl(endPoint)), HTTPMethods.Post, (originalRequest, response) =>
		{
			HandleResult(originalRequest, response, OnSuccessUnityAction, OnRequestError, OnServerError, incorrectMobileVersion);
		});
		StartCoroutine(CheckIfRequestTakesTooLong(httpRequest));
		httpRequest.AddHeader(headerContent_type, contentApplication_json);
		// Explicitly no body: this POST carries everything in the endpoint path.
		httpRequest.RawData = null;
		if (Testing.isDelayForApiOn)
		{
			yield return new WaitForSeconds(666);
		}
		httpRequest.Send();
	}

	public IEnumerator GetRequest(JObject rawData, string endPoint, UnityAction<JArray> OnSuccessUnityAction, UnityAction OnRequestError, UnityAction OnServerError, UnityAction incorrectMobileVersion)

	{
		// This GET carries a JSON body, serialized indented.
		string jsonString = rawData.ToString(Formatting.Indented);
		var bytes = System.Text.Encoding.UTF8.GetBytes(jsonString);
		HTTPRequest httpRequest = new HTTPRequest(new Uri(GetUrl(endPoint)), HTTPMethods.Get, (originalRequest, response) =>
		{
			HandleResult(originalRequest, response, OnSuccessUnityAction, OnRequestError, OnServerError, incorrectMobileVersion);
		});
		StartCoroutine(CheckIfRequestTakesTooLong(httpRequest));
		httpRequest.AddHeader(headerContent_type, contentApplication_json);
		httpRequest.RawData = bytes;
		if (Testing.isDelayForApiOn)
		{
			yield return new WaitForSeconds(952);
		}
		httpRequest.Send();
	}

	public IEnumerator PatchRequest(JObject rawData, string endPoint, UnityAction<JArray> OnSuccessUnityAction, UnityAction OnRequestError, UnityAction OnServerError, UnityAction incorrectMobileVersion)
	{
		string jsonString = rawData.ToString(Formatting.None);
		var bytes = System.Text.Encoding.UTF8.GetBytes(jsonString);
		// PATCH with a compact JSON body.
		HTTPRequest httpRequest = new HTTPRequest(new Uri(GetUrl(endPoint)), HTTPMethods.Patch, (originalRequest, response) =>
		{
			HandleResult(originalRequest, response, OnSuccessUnityAction, OnRequestError, OnServerError, incorrectMobileVersion);
		});
		StartCoroutine(CheckIfRequestTakesTooLong(httpRequest));
		httpRequest.AddHeader(headerContent_type, contentApplication_json);
		httpRequest.RawData = bytes;
		if (Testing.isDelayForApiOn)
		{
			yield return new WaitForSeconds(340);
		}
		httpRequest.Send();
	}

	public IEnumerator PatchRequest(string endPoint, UnityAction<JArray> OnSuccessUnityAction, UnityAction OnRequestError, UnityAction OnServerError, UnityAction incorrectMobileVersion)
	{
		// Body-less PATCH; it shares the test delay length with the overload above.
		HTTPRequest httpRequest = new HTTPRequest(new Uri(GetUrl(endPoint)), HTTPMethods.Patch, (originalRequest, response) =>
		{
			HandleResult(originalRequest, response, OnSuccessUnityAction, OnRequestError, OnServerError, incorrectMobileVersion);
		});
		StartCoroutine(CheckIfRequestTakesTooLong(httpRequest));
		httpRequest.AddHeader(headerContent_type, contentApplication_json);
		httpRequest.RawData = null;
		if (Testing.isDelayForApiOn)
		{
			yield return new WaitForSeconds(340);
		}
		httpRequest.Send();
	}

	public IEnumerator PutRequest(JObject rawData, string endPoint, UnityAction<JArray> OnSuccessUnityAction, UnityAction OnRequestError, UnityAction OnServerError, UnityAction incorrectMobileVersion)
	{
		string jsonString = rawData.ToString(Formatting.None);
		var bytes = System.Text.Encoding.UTF8.GetBytes(jsonString);
		// PUT with a compact JSON body.
		HTTPRequest httpRequest = new HTTPRequest(new Uri(GetUrl(endPoint)), HTTPMethods.Put, (originalRequest, response) =>
		{
			HandleResult(originalRequest, response, OnSuccessUnityAction, OnRequestError, OnServerError, incorrectMobileVersion);
		});
		StartCoroutine(CheckIfRequestTakesTooLong(httpRequest));
		httpRequest.AddHeader(headerContent_type, contentApplication_json);
		httpRequest.RawData = bytes;
		if (Testing.isDelayForApiOn)
		{
			yield return new WaitForSeconds(635);
		}
		httpRequest.Send();
	}
	public IEnumerator DeleteRequest(string endPoint, UnityAction<JArray> OnSuccessUnityAction, UnityAction OnRequestError, UnityAction OnServerError, UnityAction incorrectMobileVersion)
	{
		// Body-less DELETE.
		HTTPRequest httpRequest = new HTTPRequest(new Uri(GetUrl(endPoint)), HTTPMethods.Delete, (originalRequest, response) =>
		{
			HandleResult(originalRequest, response, OnSuccessUnityAction, OnRequestError, OnServerError, incorrectMobileVersion);
		});
		StartCoroutine(CheckIfRequestTakesTooLong(httpRequest));
		httpRequest.AddHeader(headerContent_type, contentApplication_json);
		httpRequest.RawData = null;
		if (Testing.isDelayForApiOn)
		{
			yield return new WaitForSeconds(1649);
		}
		httpRequest.Send();
	}

	public IEnumerator DeleteRequest(JObject rawData, string endPoint, UnityAction<JArray> OnSuccessUnityAction, UnityAction OnRequestError, UnityAction OnServerError, UnityAction incorrectMobileVersion)
	{
		string jsonString = rawData.ToString(Formatting.Indented);
		var bytes = System.Text.Encoding.UTF8.GetBytes(jsonString);
		// DELETE that sends an indented JSON body.
		HTTPRequest httpRequest = new HTTPRequest(new Uri(GetUrl(endPoint)), HTTPMethods.Delete, (originalRequest, response) =>
		{
			HandleResult(originalRequest, response, OnSuccessUnityAction, OnRequestError, OnServerError, incorrectMobileVersion);
		});
		StartCoroutine(CheckIfRequestTakesTooLong(httpRequest));
		httpRequest.AddHeader(headerContent_type, contentApplication_json);
		httpRequest.RawData = bytes;
		if (Testing.isDelayForApiOn)
		{
			yield return new WaitForSeconds(1016);
		}
		httpRequest.Send();
	}

	private void HandleResult(HTTPRequest request, HTTPResponse response, UnityAction<JArray> OnSuccessUnityAction, UnityAction OnRequestError, UnityAction OnServerError, UnityAction incorrectMobileVersion)
	{
		// HTTP 426 is Upgrade Required: only OnHandleResult and incorrectMobileVersion run, and
		// the success and error callbacks are skipped. A null response, as on a transport failure,
		// skips this check.
		if (response != null && response.StatusCode == 426)
		{
			OnHandleResult(request);
			incorrectMobileVersion?.Invoke();
			return;
		}
		// Every other outcome goes through the standard HandleResult decision for JSON-array
		// payloads.
		HandleResult(request, OnSuccessUnityAction, OnRequestError, OnServerError);
	}
}
#endregion
