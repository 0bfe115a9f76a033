/*
 * Wraps HTTP requests to the backend in Unity coroutines and builds the game's public calls on top
 * of them. Each wrapper attaches the decrypted stored token if there is one: the GET wrappers send
 * it as a bearer header, and the POST, PUT and DELETE wrappers append it as an access_token query
 * string. A wrapper may show a waiting panel, then sends the request and passes the outcome to a
 * HandleResult overload. HandleResult sends non-timeout transport errors through a connectivity
 * check, which picks between the no-internet UI and the error callbacks. Server errors and
 * successes go straight to their callbacks. The token is read from SaveGame when the
 * "saveGameLoadingCompleted" event fires.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BestHTTP;
using Firebase.Crashlytics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Events;

public partial class ApiManager : Singleton<ApiManager>
{
    #region METHODS
    protected ApiManager() { } // guarantee this will be always a singleton only - can't use the constructor!

    /// <summary>
    /// The listeners are added each time the component is enabled, so Load runs whenever the
    /// save-game load event fires after that.
    /// </summary>
    private void OnEnable()
    {
        EventManager.AddListener("saveGameLoadingCompleted", Load);
        EventManager.AddListener<string, string>("registered", OnRegistered);
    }

    /// <summary>
    /// Reads the stored, still-encrypted token, defaulting to null; with null or empty, SetToken
    /// and the Post/Put/Delete wrappers send no credentials.
    /// </summary>
    private void Load()
    {
        authToken = SaveGame.GetString("authToken", null);
    }

    /// <summary>
    /// GET for endpoints whose success payload is a JSON array; the waiting panel is off by default
    /// and this overload never calls StopCurrentWaiting itself.
    /// </summary>
    private IEnumerator Get(string url, UnityAction<JArray> onSuccess, UnityAction onError, UnityAction onServerError, bool showLoading = false)
    {
        var request = HTTPRequest.CreateGet(url);
        SetToken(request);

        // The watchdog is kept in a variable so it can be stopped once the response is handled; if
        // it is still running at that point, stopping it prevents a late no-internet prompt.
        var coroutine = CheckIfRequestTakesTooLong(request);
        StartCoroutine(coroutine);


        if (showLoading)
            StartCoroutine(ShowWaitingPanelIfNoResponse(request));

        // HTTPRequest is itself an enumerator, so starting it as a coroutine and yielding on that
        // resumes this method only after the request completes.
        yield return base.StartCoroutine(request.Send());

        HandleResult(request, onSuccess, onError, onServerError);

        // When the connection checker component is inactive, Loading is asked to run its own
        // no-internet check after every response instead.
        if (Singleton<InternetConnectionChecker>.Instance.isActiveAndEnabled == false)
        {
            Singleton<Loading>.Instance.StartCoroutine(Singleton<Loading>.Instance.CheckIfNoInternetConnectionConditionIsMet());
        }
        StopCoroutine(coroutine);
    }

    /// <summary>
    /// GET for JSON object payloads. Trace: showLoading true and showLoadingForever false schedules
    /// the panel and stops it after the response. With showLoadingForever true, the panel is
    /// neither scheduled nor stopped here. hideLoading true stops the current waiting whatever the
    /// other flags are.
    /// </summary>
    private IEnumerator Get(string url, UnityAction<JObject> onSuccess, UnityAction onError, UnityAction onServerError, bool showLoading = true, bool hideLoading = false, bool showLoadingForever = false)
    {
        var request = HTTPRequest.CreateGet(url);
        SetToken(request);

        var coroutine = CheckIfRequestTakesTooLong(request);
        StartCoroutine(coroutine);

        if (showLoadingForever == false && showLoading == true)
            StartCoroutine(ShowWaitingPanelIfNoResponse(request));

        yield return base.StartCoroutine(request.Send());

        if (hideLoading == true)
            Singleton<Loading>.Instance.StopCurrentWaiting();

        if (showLoadingForever == false && showLoading == true)
            Singleton<Loading>.Instance.StopCurrentWaiting();

        HandleResult(request, onSuccess, onError, onServerError);

        if (Singleton<InternetConnectionChecker>.Instance.isActiveAndEnabled == false)
        {
            Singleton<Loading>.Instance.StartCoroutine(Singleton<Loading>.Instance.CheckIfNoInternetConnectionConditionIsMet());
        }
        StopCoroutine(coroutine);
    }

    /// <summary>
    /// Watchdog: after 2 real-time seconds, which ignore Time.timeScale, a request still in
    /// Processing raises the no-internet state; the request itself keeps running and is not
    /// cancelled.
    /// </summary>
    IEnumerator CheckIfRequestTakesTooLong(HTTPRequest request)
    {
        yield return new WaitForSecondsRealtime(2);
        if (request.State == HTTPRequestStates.Processing)
        {
            Singleton<NoInternetConnection>.Instance.OnNoInternetConnection(false);
        }
    }

    /// <summary>
    /// POST of a JObject with no waiting panel and no watchdog; the body is the object's default
    /// ToString output.
    /// </summary>
    private IEnumerator Post(string url, JObject data, UnityAction<JObject> onSuccess, UnityAction onError, UnityAction<string> onServerError)
    {
        if (string.IsNullOrEmpty(authToken) == false)
            url += $"?access_token={XORCipher.Decrypt(authToken)}";

        var request = HTTPRequest.CreatePost(url, data.ToString());

        yield return base.StartCoroutine(request.Send());

        HandleResult(request, onSuccess, onError, onServerError);
    }

    /// <summary>
    /// POST whose server-error callback receives the response text, or an empty string when there
    /// is no response.
    /// </summary>
    private IEnumerator Post(string url, string data, UnityAction onSuccess, UnityAction onError, UnityAction<string> onServerError, bool showLoading = true)
    {
        if (string.IsNullOrEmpty(authToken) == false)
            url += $"?access_token={XORCipher.Decrypt(authToken)}";

        var request = HTTPRequest.CreatePost(url, data);

        if (showLoading)
            StartCoroutine(ShowWaitingPanelIfNoResponse(request));

        yield return base.StartCoroutine(request.Send());

        HandleResult(request, onSuccess, onError, onServerError);
    }

    /// <summary>
    /// POST that, with guaranteedSuccess, keeps re-sending after the first result has been handled;
    /// passing false stops right after that first HandleResult.
    /// </summary>
    private IEnumerator Post(string url, string data, UnityAction onSuccess, UnityAction onError, UnityAction onServerError, bool showLoading = true, bool guaranteedSuccess = true)
    {
        if (string.IsNullOrEmpty(authToken) == false)
            url += $"?access_token={XORCipher.Decrypt(authToken)}";

        var request = HTTPRequest.CreatePost(url, data);

        if (showLoading)
            StartCoroutine(ShowWaitingPanelIfNoResponse(request));

        yield return base.StartCoroutine(request.Send());

        HandleResult(request, onSuccess, onError, onServerError);

        if (!guaranteedSuccess)
            yield break;

        // The loop watches the NoInternetConnection flag as well as the request. While offline it
        // waits a frame at a time. When online, it re-sends the same request object and handles
        // the result again, so callbacks can fire more than once; it ends once the device is
        // online and the request is finished or has not timed out.
        while (Singleton<NoInternetConnection>.Instance.isOnline == false || (request.State != HTTPRequestStates.Finished && request.IsTimedOut == true))
        {
            if (Singleton<NoInternetConnection>.Instance.isOnline== false)
                yield return null;
            else
            {
                yield return base.StartCoroutine(request.Send());
                HandleResult(request, onSuccess, onError, onServerError);
            }
        }
    }

    /// <summary>
    /// PUT with the token in the query string and an optional waiting panel; nothing stops the
    /// panel here after the response.
    /// </summary>
    private IEnumerator Put(string url, string data, UnityAction onSuccess, UnityAction onError, UnityAction onServerError, bool showLoading = true)
    {
        if (string.IsNullOrEmpty(authToken) == false)
            url += $"?access_token={XORCipher.Decrypt(authToken)}";

        var request = HTTPRequest.CreatePut(url, data);

        if (showLoading)
            StartCoroutine(ShowWaitingPanelIfNoResponse(request));

        yield return base.StartCoroutine(request.Send());

        HandleResult(request, onSuccess, onError, onServerError);
    }

    /// <summary>
    /// DELETE always schedules the waiting panel and, like the GET wrappers, falls back to
    /// Loading's no-internet check when the connection checker is inactive.
    /// </summary>
    private IEnumerator Delete(string url, UnityAction onSuccess, UnityAction onError, UnityAction onServerError)
    {
        if (string.IsNullOrEmpty(authToken) == false)
            url += $"?access_token={XORCipher.Decrypt(authToken)}";

        var request = HTTPRequest.CreateDelete(url);

        StartCoroutine(ShowWaitingPanelIfNoResponse(request));

        yield return base.StartCoroutine(request.Send());

        HandleResult(request, onSuccess, onError, onServerError);

        if (Singleton<InternetConnectionChecker>.Instance.isActiveAndEnabled == false)
        {
            Singleton<Loading>.Instance.StartCoroutine(Singleton<Loading>.Instance.CheckIfNoInternetConnectionConditionIsMet());
        }
    }

    public void GetCountries(UnityAction<JArray> onSuccess, UnityAction onError, UnityAction onServerError)
    {
        // Passes showLoading false, so no waiting panel is scheduled while the country list loads.
        var coroutine = Get(ApiUrls.countries, onSuccess, onError, onServerError, false);
        StartCoroutine(coroutine);
    }

    public void GetCompanyMembers(UnityAction<JObject> onSuccess, UnityAction onError, UnityAction onServerError)
    {
        // The waiting panel is shown only when a server-error callback is supplied: a null
        // onServerError turns showLoading off.
        var coroutine = Get(ApiUrls.GetCompanyMembers(), onSuccess, onError, onServerError, onServerError != null, false, false);
        StartCoroutine(coroutine);
    }

    /// <summary>
    /// Stores the server time and then always calls onSuccess. This happens on a successful fetch,
    /// and also after a request or server error, when the time saved in a file is used instead.
    /// Callers can therefore rely on continuing in every case.
    /// </summary>
    public void SetServerTime(UnityAction onSuccess)
    {
        void GetTimeSuccess(JObject jsonObject)
        {
            var serverTimeFormat = jsonObject["time"].Value<string>();
            // The boolean result of TryParseExact is ignored, so a "time" value that does not
            // match the exact pattern leaves serverTime at default(DateTime), and that value is
            // saved.
            DateTime.TryParseExact(serverTimeFormat, "yyyy-MM-ddTHH:mm:ssZ", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var serverTime);
            InternetTimeSaver.SaveServerTime(serverTime);
            if (onSuccess != null)
                onSuccess.Invoke();
        }
        void OnRequestError()
        {
            SetTimeFromFile();
        }
        void OnServerError()
        {
            SetTimeFromFile();
        }
        void SetTimeFromFile()
        {
            InternetTimeSaver.SaveServerTimeFromFile();
            if (onSuccess != null)
                onSuccess.Invoke();

        }
        // externalForView true is passed so the request is made as the view-external variant of
        // GetTime.
        GetTime(GetTimeSuccess, OnRequestError, OnServerError, true);
    }

    public void GetTime(UnityAction<JObject> onSuccess, UnityAction onError = null, UnityAction onServerError = null, bool externalForView = false)
    {
        // showLoading is fixed to false, so no panel is scheduled or stopped whatever
        // externalForView is; the flag only reaches the showLoadingForever slot.
        var coroutine = Get(ApiUrls.time, onSuccess, onError, onServerError, false, false, externalForView);
        StartCoroutine(coroutine);
    }

    public void RegisterCompany(string companyName, UnityAction onSuccess, UnityAction onError, UnityAction<string> onServerError)
    {
        var data = new JObject { { "company_name", companyName } };
        // A UnityAction<string> server-error callback selects the Post overload that forwards the
        // response text to it.
        var coroutine = Post(ApiUrls.registerCompany, data.ToString(Formatting.None), onSuccess, onError, onServerError, true);
        StartCoroutine(coroutine);
    }

    public void LeaveCompany(UnityAction onSuccess, UnityAction onError, UnityAction onServerError)
    {
        var data = new JObject { { "nick", Singleton<Player>.Instance.nick } };
        // guaranteedSuccess is true, so leaving the company is re-sent after connectivity returns
        // or after a timeout, as described in the retrying Post.
        var coroutine = Post(ApiUrls.LeaveCompany(), data.ToString(Formatting.None), onSuccess, onError, onServerError, true, true);
        StartCoroutine(coroutine);
    }

    public void SetCompanyPasswordHash(string hash, UnityAction onSuccess, UnityAction onError, UnityAction onServerError)
    {
        var data = new JObject { { "password_hash", hash } };
        // PUT to the endpoint of the company currently stored on Player.
        var coroutine = Put(ApiUrls.GetOrSetCompanyPasswordHash(Singleton<Player>.Instance.company), data.ToString(Formatting.None), onSuccess, onError, onServerError, true);
        StartCoroutine(coroutine);
    }

    public void SaveCompanyChatMessage(string hash, UnityAction onSuccess, UnityAction onError, UnityAction onServerError)
    {
        var data = new JObject { { "hash", hash } };
        // Sent with guaranteed delivery, like LeaveCompany, so a chat message posted while offline
        // is retried when the connection returns.
        var coroutine = Post(ApiUrls.GetOrAddCompanyChatMessage(), data.ToString(Formatting.None), onSuccess, onError, onServerError, true, true);
        StartCoroutine(coroutine);
    }

    public void SavePlayersEarnedMoney()
    {
        // These save calls are skipped entirely while offline and are not queued; the next save
        // after reconnecting sends the current value.
        if (Singleton<NoInternetConnection>.Instance.isOnline == false)
            return;
        // JToken.Parse turns the value's text form into a JSON token, so it is embedded as a
        // number rather than as a quoted string.
        var data = new JObject { { "money_earned", JToken.Parse(Singleton<Player>.Instance.earnedMoney.ToString()) } };
        // Fire-and-forget: with null callbacks, HandleResult's null-conditional calls do nothing
        // and no panel is shown.
        var coroutine = Put(ApiUrls.GetOrSetPlayerData(Singleton<Player>.Instance.nick), data.ToString(Formatting.None), null, null, null, false);
        StartCoroutine(coroutine);
    }

    public void SavePlayersMoney()
    {
        if (Singleton<NoInternetConnection>.Instance.isOnline == false)
            return;
        var data = new JObject { { "money", JToken.Parse(Singleton<Player>.Instance.money.ToString()) } };
        var coroutine = Put(ApiUrls.GetOrSetPlayerData(Singleton<Player>.Instance.nick), data.ToString(Formatting.None), null, null, null, false);
        StartCoroutine(coroutine);
    }

    public void SavePlayersCrystals()
    {
        if (Singleton<NoInternetConnection>.Instance.isOnline == false)
            return;
        var data = new JObject { { "crystals", Singleton<Player>.Instance.crystals } };
        var coroutine = Put(ApiUrls.GetOrSetPlayerData(Singleton<Player>.Instance.nick), data.ToString(Formatting.None), null, null, null, false);
        StartCoroutine(coroutine);
    }

    public void SavePlayersPrestige()
    {
        if (Singleton<NoInternetConnection>.Instance.isOnline == false)
            return;
        var data = new JObject { { "prestige", Singleton<Player>.Instance.prestige } };
        var coroutine = Put(ApiUrls.GetOrSetPlayerData(Singleton<Player>.Instance.nick), data.ToString(Formatting.None), null, null, null, false);
        StartCoroutine(coroutine);
    }

    public void SavePlayersFans()
    {
        if (Singleton<NoInternetConnection>.Instance.isOnline == false)
            return;
        var data = new JObject { { "fans", Singleton<Player>.Instance.fans } };
        var coroutine = Put(ApiUrls.GetOrSetPlayerData(Singleton<Player>.Instance.nick), data.ToString(Formatting.None), null, null, null, false);
        StartCoroutine(coroutine);
    }

    public void SaveDetectionOfCheating(UnityAction onSuccess, UnityAction onError)
    {
        var data = new JObject { { "is_cheater", true } };
        // onError serves as both the transport-error and the server-error callback; unlike the
        // Save* calls, this one is sent even when the offline flag is set.
        var coroutine = Put(ApiUrls.GetOrSetPlayerData(Singleton<Player>.Instance.nick), data.ToString(Formatting.None), onSuccess, onError, onError, false);
        StartCoroutine(coroutine);
    }

    public void GetCompanyChatMessages(UnityAction<JObject> onSuccess, UnityAction onError, UnityAction onServerError)
    {
        var coroutine = Get(ApiUrls.GetOrAddCompanyChatMessage(), onSuccess, onError, onServerError, true, false, false);
        StartCoroutine(coroutine);
    }

    public void GetListOfCompanies(string search, bool random_order, UnityAction<JArray> onSuccess, UnityAction onError, UnityAction onServerError)
    {
        var d = new Dictionary<string, string>();

        d.Add("search", search);
        // bool.ToString gives "True" or "False"; lowering it sends "true" or "false", e.g.
        // random_order=true.
        d.Add("random_order", random_order.ToString().ToLower());

        var url = GetUrlWithArguments(ApiUrls.companies, d);
        var couroutine = Get(url, onSuccess, onError, onServerError, true);
        StartCoroutine(couroutine);
    }

    public void GetVotes(UnityAction<JObject> onSuccess, UnityAction onError, UnityAction onServerError)
    {
        // hideLoading is true, so the current waiting indicator is stopped after the response even
        // though this call does not schedule one.
        var coroutine = Get(ApiUrls.GetAddOrDeleteVote(), onSuccess, onError, onServerError, false, true, false);
        StartCoroutine(coroutine);
    }

    public void DeleteVotes(UnityAction onSuccess)
    {
        // Delete always shows the waiting panel; with null error callbacks, failures only affect
        // that panel and the connectivity UI.
        var coroutine = Delete(ApiUrls.GetAddOrDeleteVote(), onSuccess, null, null);
        StartCoroutine(coroutine);
    }


    /// <summary>
    /// OnHandleResult runs first for every request. A transport error whose message is not
    /// REQUEST_TIMEOUT goes to the connectivity check. Otherwise IsServerError picks the
    /// server-error callback, which gets the response text; anything else counts as success.
    /// onSuccess is invoked without a null check, so callers of this overload must supply it.
    /// </summary>
    private void HandleResult(HTTPRequest request, UnityAction onSuccess, UnityAction onError, UnityAction<string> onServerError)
    {
        OnHandleResult(request);
        if (request.State == HTTPRequestStates.Error && request.Exception.Message != REQUEST_TIMEOUT)
        {
            CheckInternetConnectionToHandleResult(request, onServerError, onError);
            return;
        }

        else if (IsServerError(request.Response) == true)
        {
            onServerError?.Invoke(request.Response != null ? request.Response.DataAsText : string.Empty);
        }

        else onSuccess.Invoke();
    }

    /// <summary>
    /// Same decision order as the overload above, but the server-error callback gets no text and
    /// onSuccess may be null.
    /// </summary>
    private void HandleResult(HTTPRequest request, UnityAction onSuccess, UnityAction onError, UnityAction onServerError)
    {
        OnHandleResult(request);
        if (request.State == HTTPRequestStates.Error && request.Exception.Message != REQUEST_TIMEOUT)
        {
            CheckInternetConnectionToHandleResult(onServerError, onError);
            return;
        }

        else if (IsServerError(request.Response) == true)
        {
            onServerError?.Invoke();
        }

        else onSuccess?.Invoke();
    }

    /// <summary>
    /// Offline: stops the waiting indicator, raises the no-internet state and calls onError.
    /// Online: treats the failure as a server error. If CheckConnection throws, the failure is
    /// logged to Crashlytics with the request URI and reported as a known problem, and no callback
    /// runs.
    /// </summary>
    private void CheckInternetConnectionToHandleResult(HTTPRequest request, UnityAction<string> onServerError, UnityAction onError)
    {
        try
        {
            InternetConnectionChecker.CheckConnection(delegate (bool connection)
            {
                if (connection == false)
                    {
                        Singleton<Loading>.Instance.StopCurrentWaiting();
                        Singleton<NoInternetConnection>.Instance.OnNoInternetConnection(false);
                        onError?.Invoke();
                    }
                    else
                        ReportAndHandleServerError(request, onServerError, onError);
                });
            }
            catch
            {
                Crashlytics.LogException(new Exception("CheckInternetConnectionToHandleResult" + request.Uri));
                Singleton<ReportProblem>.Instance.ReportKnownProblem(Problem.CheckInternetConnection);
            }
    }

    /// <summary>
    /// On success the body is first passed through UpdateRequestDownloadHandlerText. The resulting
    /// text must be a JSON object, because JObject.Parse throws on anything else, such as an array.
    /// </summary>
    private void HandleResult(HTTPRequest request, UnityAction<JObject> onSuccess, UnityAction onError, UnityAction onServerError)
    {
        OnHandleResult(request);

        if (request.State == HTTPRequestStates.Error && request.Exception.Message != REQUEST_TIMEOUT)
        {
            CheckInternetConnectionToHandleResult(onServerError, onError);
            return;
        }

        else if (IsServerError(request.Response) == true)
        {
            onServerError?.Invoke();
        }

        else 
        {
            var json = JObject.Parse(UpdateRequestDownloadHandlerText(request.Response.DataAsText, request, false));
            onSuccess.Invoke(json);
        }
    }

    /// <summary>
    /// Unlike the request-aware variant, the offline branch here calls no callback; only the
    /// waiting indicator and no-internet UI react.
    /// </summary>
    private void CheckInternetConnectionToHandleResult(UnityAction onServerError, UnityAction onError)
    {
        try
        {
            InternetConnectionChecker.CheckConnection(delegate (bool connection)
            {
                if (connection == false)
                {
                    Singleton<Loading>.Instance.StopCurrentWaiting();
                    Singleton<NoInternetConnection>.Instance.OnNoInternetConnection(false);
                }
                else
                    ReportAndHandleServerError(onServerError, onError);
            });
        }
        catch 
        {
            // The Crashlytics message names the server-error callback's method and declaring type,
            // so onServerError is dereferenced here.
            Crashlytics.LogException(new Exception("CheckInternetConnectionToHandleResult " + onServerError.Method.Name + " " + onServerError.Method.ReflectedType.FullName));
            Singleton<ReportProblem>.Instance.ReportKnownProblem(Problem.CheckInternetConnection);
        }
    }

    /// <summary>
    /// Adds the Authorization header as the bearer prefix plus the decrypted token; with no stored
    /// token the request goes out without the header.
    /// </summary>
    private void SetToken(HTTPRequest request)
    {
        if (string.IsNullOrEmpty(authToken) == false)
            request.AddHeader(headerAuthorisation, headerPartBearer + XORCipher.Decrypt(authToken));
    }

    private void ReportAndHandleServerError(HTTPRequest request, UnityAction<string> onServerError, UnityAction onError)
    {
        // The exception may be null; it is only attached as the inner exception of the logged one.
        Crashlytics.LogException(new Exception("Server error: " + request.Uri, request.Exception));
        // onServerError is preferred and gets the exception message, or an empty string when there
        // is none; onError is the fallback when no server-error callback is given.
        if (onServerError != null)
            onServerError(request.Exception != null ? request.Exception.Message : string.Empty);
        else
            onError?.Invoke();
    }

    /// <summary>
    /// Variant without request details; it logs a generic "Server error" and uses the same callback
    /// preference.
    /// </summary>
    private void ReportAndHandleServerError(UnityAction onServerError, UnityAction onError)
    {
        Crashlytics.LogException(new Exception("Server error"));
        if (onServerError != null)
            onServerError();
        else
            onError?.Invoke();
    }

    #endregion
}
