/*
 * Sends GET requests for ApiManager from coroutines and hands the finished request to
 * HandleResult, typed as JObject or JArray by the chosen overload. Each request is built with its
 * completion callback, optionally watched by CheckIfRequestTakesTooLong, given a 10-second timeout
 * or a bearer header from the decrypted authToken, and sent last. When Testing.isDelayForApiOn is
 * set, a 10-second wait comes before sending. Timeout and headers must be set before Send.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using BestHTTP;
using BestHTTP.JSON;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Events;

public partial class ApiManager : Singleton<ApiManager>
{
    /// <summary>
    /// In the JObject overload, every flag defaults to off.
    /// </summary>
    private IEnumerator GetCoroutine(string link, UnityAction<JObject> result, UnityAction onSuccess = null, UnityAction onFail = null, bool checkIfRequestTakesTooLong = false, bool customTimeout = false, bool customPacked = false)
    {
        var request = new HTTPRequest(new Uri(GetUrl(link)), HTTPMethods.Get, (req, resp) =>
        {
            HandleResult(req, result, onSuccess, onFail);
        });
        
        if (checkIfRequestTakesTooLong)
            StartCoroutine(CheckIfRequestTakesTooLong(request));
        
        if (customTimeout)
            request.Timeout = TimeSpan.FromSeconds(10);
        
        if (customPacked)
            request.AddHeader(headerAuthorisation, $"{headerPartBearer}{XORCipher.Decrypt(authToken)}");
        
        if (Testing.isDelayForApiOn) 
            yield return new WaitForSeconds(10);
        
        request.Send();
    }
    
    
    /// <summary>
    /// The flags are passed in the JArray overload's order, customPacked first; the JArray result
    /// type is what selects that overload.
    /// </summary>
    public void GetArray(string login, UnityAction<JArray> result, UnityAction onSuccess = null, UnityAction onFail = null, bool checkIfRequestTakesTooLong = false, bool customTimeout = false, bool customPacked = false)
    {
        StartCoroutine(GetCoroutine(login, result, onSuccess, onFail, customPacked, checkIfRequestTakesTooLong, customTimeout));
    }

    /// <summary>
    /// Here the too-long check defaults to on, but GetArray always passes that flag explicitly.
    /// </summary>
    private IEnumerator GetCoroutine(string login, UnityAction<JArray> result, UnityAction onSuccess = null, UnityAction onFail = null, bool customPacked = false, bool checkIfRequestTakesTooLong = true, bool customTimeout = false)
    {
        var request = new HTTPRequest(new Uri(GetUrl(login)), HTTPMethods.Get, (req, resp) =>
        {
            HandleResult(req, result, onSuccess, onFail);
        });

        if (checkIfRequestTakesTooLong)
            StartCoroutine(CheckIfRequestTakesTooLong(request));

        if (customTimeout)
            request.Timeout = TimeSpan.FromSeconds(10);

        if (customPacked)
            request.AddHeader(headerAuthorisation, $"{headerPartBearer}{XORCipher.Decrypt(authToken)}");

        if (Testing.isDelayForApiOn) 
            yield return new WaitForSeconds(10);

        request.Send();
    }
}
