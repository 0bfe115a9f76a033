/*
 * Posts a JSON string with the bearer token and JSON content type. The watchdog starts only when
 * checkTime is set. The coroutine ends right after Send. The completion callback uses the
 * HandleResult overload with a string callback, so onResponceJSON receives the response text on
 * server errors.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using BestHTTP;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Events;
using Newtonsoft.Json.Serialization;

public partial class ApiManager : Singleton<ApiManager>
{
    private IEnumerator POSTRoutine(string stringJSON, string urlSuffix, UnityAction onSuccess, UnityAction onFail, UnityAction<string> onResponceJSON, bool checkTime)
    {
        byte[] data = Encoding.UTF8.GetBytes(stringJSON);
        HTTPRequest request = new HTTPRequest(new Uri(GetUrl(urlSuffix)), HTTPMethods.Post,
            (req, resp) => HandleResult(req, onSuccess, onFail, onResponceJSON));

        if (checkTime)
            StartCoroutine(CheckIfRequestTakesTooLong(request));

        request.AddHeader(headerAuthorisation, headerPartBearer + XORCipher.Decrypt(authToken));
        request.AddHeader(headerContent_type, contentApplication_json);
        request.RawData = data;

        if (Testing.isDelayForApiOn)
            yield return new WaitForSeconds(10f);

        request.Send();
    }
}
