/*
 * Sends a prepared JSON string as a PUT with the bearer token and JSON content type, optionally
 * starting the 2-second watchdog. Unlike the other raw-request coroutines, it yields on the
 * request, so the coroutine ends only after the request completes; the result still goes to the
 * callbacks through HandleResult.
 */
using System.Collections;
using Newtonsoft.Json;
using BestHTTP;
using UnityEngine;
using UnityEngine.Events;

public partial class ApiManager : Singleton<ApiManager>
{
    public IEnumerator SavePlayerPosition(string data, string url, UnityAction successCallback, UnityAction failCallback, UnityAction errorCallback, bool checkIfRequestTakesTooLong)
    {
		var bytes = System.Text.Encoding.UTF8.GetBytes(data);
		var request = new HTTPRequest(new System.Uri(GetUrl(url)), HTTPMethods.Put, (req, resp)=> HandleResult(req, successCallback, failCallback, errorCallback));
		
		if (checkIfRequestTakesTooLong)
		    StartCoroutine(CheckIfRequestTakesTooLong(request));
		// The token is decrypted and added without an emptiness check, unlike SetToken.
		request.AddHeader(headerAuthorisation, headerPartBearer + XORCipher.Decrypt(authToken));
		request.AddHeader(headerContent_type, contentApplication_json);
		request.RawData = bytes;
        if (Testing.isDelayForApiOn)
            yield return new WaitForSeconds(10f);
		yield return request.Send();
    }
}
