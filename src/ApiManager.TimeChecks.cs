/*
 * Each public method starts a coroutine through Get on the ServerDate endpoint with the API
 * version. When a JSON reply arrives, the method stores the parsed server time in serverDateTime
 * and its distance from device UTC in Player.serverTimeOffsetInSeconds. The methods differ only in
 * the reply string that skips parsing, the parse routine, the callbacks fired after a reply or a
 * failure, and the two numbers passed to Get. Every method writes the same two values, so
 * whichever reply is parsed last sets them.
 */
using System;
using DefaultNamespace;
using Firebase.Crashlytics;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class ApiManager : Singleton<ApiManager>
{
    /// <summary>
    /// Null until a reply is parsed here or in Start; the private setter keeps writes inside
    /// ApiManager.
    /// </summary>
    public DateTime? serverDateTime { get; private set; }

    /// <summary>
    /// Takes no success callback; failed fills both failure slots of Get, and an empty-object reply
    /// returns early with the offset unchanged.
    /// </summary>
    public void CheckTimeWithTimeOut(UnityAction failed)
    {
        StartCoroutine(Get("ServerDate?api_ver="+Player.ApiVersion,
            json =>
            {
                // Compact formatting makes an empty object read exactly {} whatever whitespace the
                // server sends, so the equality checks below work.
                var datetimeString = json.ToString(Formatting.None);
                if (datetimeString.Equals("{}"))
                {
                    return;
                }

                var data = JsonConvert.DeserializeObject<ServerDateTime>((string) datetimeString);
                serverDateTime = ParseDateTime.GetDate(data.datetime);
                // Subtracting from the nullable serverDateTime gives a TimeSpan?, and .Value
                // throws InvalidOperationException if it holds no value.
                var serverTimeOffsetInSeconds = (serverDateTime - Player.DateTimeUtcNow()).Value.TotalSeconds;
                Player.serverTimeOffsetInSeconds = serverTimeOffsetInSeconds;
            },
            failed,failed, 20, 0));
    }

    /// <summary>
    /// Parses unless the compact reply equals a single space, then invokes failed anyway, so the
    /// caller gets the same callback whether the server answered or not.
    /// </summary>
    public void CheckInternetConnectionToHandle(UnityAction failed)
    {
        StartCoroutine(Get("ServerDate?api_ver="+Player.ApiVersion,
            json =>
            {
                var datetimeString = json.ToString(Formatting.None);
                if (!datetimeString.Equals(" "))
                {
                    var data = JsonConvert.DeserializeObject<ServerDateTime>((string) datetimeString);
                    serverDateTime = ParseDateTime.GetDate(data.datetime);
                    var serverTimeOffsetInSeconds = (serverDateTime - Player.DateTimeUtcNow()).Value.TotalSeconds;
                    Player.serverTimeOffsetInSeconds = serverTimeOffsetInSeconds;
                }

                // Runs after the parse attempt, so the offset is already updated when failed
                // executes.
                failed.Invoke();
            },
            failed,failed, 20, 0));
    }
    
    /// <summary>
    /// Same flow as CheckInternetConnectionToHandle; only the compared literal differs, and failed
    /// is still the callback after a reply.
    /// </summary>
    public void CheckInternetConnectionToHandleResult(UnityAction failed)
    {
        StartCoroutine(Get("ServerDate?api_ver="+Player.ApiVersion,
            json =>
            {
                var datetimeString = json.ToString(Formatting.None);
                if (!datetimeString.Equals("CheckInternetConnectionToHandleResult "))
                {
                    var data = JsonConvert.DeserializeObject<ServerDateTime>((string) datetimeString);
                    serverDateTime = ParseDateTime.GetDate(data.datetime);
                    var serverTimeOffsetInSeconds = (serverDateTime - Player.DateTimeUtcNow()).Value.TotalSeconds;
                    Player.serverTimeOffsetInSeconds = serverTimeOffsetInSeconds;
                }

                failed.Invoke();
            },
            failed,failed, 20, 0));
    }
 
    /// <summary>
    /// Parses unless the reply is false, then calls success whether or not it parsed, so success
    /// here means only that a reply came back.
    /// </summary>
    public void CheckForStopOffersBecauseOfTimeOut(UnityAction success, UnityAction failed)
    {
        StartCoroutine(Get("ServerDate?api_ver="+Player.ApiVersion,
            json =>
            {
                var datetimeString = json.ToString(Formatting.None);
                if (!datetimeString.Equals("false"))
                {
                    var data = JsonConvert.DeserializeObject<ServerDateTime>((string) datetimeString);
                    serverDateTime = ParseDateTime.GetDate(data.datetime);
                    var serverTimeOffsetInSeconds = (serverDateTime - Player.DateTimeUtcNow()).Value.TotalSeconds;
                    Player.serverTimeOffsetInSeconds = serverTimeOffsetInSeconds;
                }

                success.Invoke();
            },
            failed,failed, 20, 0));
    }

    /// <summary>
    /// An empty-object reply ends the callback with neither success nor failed called, so the
    /// caller may hear nothing; this variant passes 5 and 5 to Get.
    /// </summary>
    public void CheckTime(UnityAction success, UnityAction failed)
    {
        StartCoroutine(Get("ServerDate?api_ver="+Player.ApiVersion, 
            json =>
            {
                var datetimeString = json.ToString(Formatting.None);
                if (datetimeString.Equals("{}"))
                {
                    // Both the offset update and every callback are skipped on this path.
                    return;
                }

                var data = JsonConvert.DeserializeObject<ServerDateTime>((string) datetimeString);
                serverDateTime = ParseDateTime.GetDate(data.datetime);
                var serverTimeOffsetInSeconds = (serverDateTime - Player.DateTimeUtcNow()).Value.TotalSeconds;
                Player.serverTimeOffsetInSeconds = serverTimeOffsetInSeconds;
                success.Invoke();
            },
            failed,failed, 5, 5
        ));
    }
    
    /// <summary>
    /// The second failure slot first hands success to Quit.try_down_with_logging with STARTUP_CALL
    /// and only then calls failed; the first slot calls failed alone.
    /// </summary>
    public void CheckTimeWithFail(UnityAction success, UnityAction failed)
    {
        StartCoroutine(Get("ServerDate?api_ver="+Player.ApiVersion, 
            json =>
            {
                var datetimeString = json.ToString(Formatting.None);
                if (datetimeString.Equals("{}"))
                {
                    return;
                }

                var data = JsonConvert.DeserializeObject<ServerDateTime>((string) datetimeString);
                serverDateTime = ParseDateTime.GetDate(data.datetime);
                var serverTimeOffsetInSeconds = (serverDateTime - Player.DateTimeUtcNow()).Value.TotalSeconds;
                Player.serverTimeOffsetInSeconds = serverTimeOffsetInSeconds;
                success.Invoke();
            },
            failed, () =>
            {
                Quit.try_down_with_logging(Quit.Operation.STARTUP_CALL, this, success);
                failed.Invoke();
            }, 20, 0
        ));
    }
    
    /// <summary>
    /// Adds from_master_customer_id=Player.MccId to the query and uses the Get overload with a
    /// single failure callback; success fires after any reply, parsed or empty.
    /// </summary>
    public void CheckBoostersTime(UnityAction success, UnityAction failed)
    {
        StartCoroutine(Get("ServerDate?api_ver="+Player.ApiVersion + "&from_master_customer_id=" + Player.MccId, 
            json =>
            {
                var datetimeString = json.ToString(Formatting.None);
                if (!datetimeString.Equals("{}"))
                {
                    var data = JsonConvert.DeserializeObject<ServerDateTime>((string) datetimeString);
                    serverDateTime = ParseDateTime.GetDate(data.datetime);
                    var serverTimeOffsetInSeconds = (serverDateTime - Player.DateTimeUtcNow()).Value.TotalSeconds;
                    Player.serverTimeOffsetInSeconds = serverTimeOffsetInSeconds;
                }

                success.Invoke();
            },
            failed, 20, 5
        ));
    }
    
    /// <summary>
    /// Same as CheckTimeWithFail except that it parses with ParseDateTimeS and passes TRY_DOWN_KVKK
    /// to Quit.
    /// </summary>
    public void CheckTimeIfQuit(UnityAction success, UnityAction failed)
    {
        StartCoroutine(Get("ServerDate?api_ver="+Player.ApiVersion, 
            json =>
            {
                var datetimeString = json.ToString(Formatting.None);
                if (datetimeString.Equals("{}"))
                {
                    return;
                }

                var data = JsonConvert.DeserializeObject<ServerDateTime>((string) datetimeString);
                serverDateTime = ParseDateTime.ParseDateTimeS(data.datetime);
                var serverTimeOffsetInSeconds = (serverDateTime - Player.DateTimeUtcNow()).Value.TotalSeconds;
                Player.serverTimeOffsetInSeconds = serverTimeOffsetInSeconds;
                success.Invoke();
            },
            failed, () =>
            {
                Quit.try_down_with_logging(Quit.Operation.TRY_DOWN_KVKK, this, success);
                failed.Invoke();
            }, 20, 0
        ));
    }
    
    /// <summary>
    /// Parses with ParseDateTimeWithFormat and passes 20 and 5 to Get; failure handling matches
    /// CheckTimeIfQuit.
    /// </summary>
    public void CheckTimeWhenNotificationComeInGame(UnityAction success, UnityAction failed)
    {
        StartCoroutine(Get("ServerDate?api_ver="+Player.ApiVersion, 
            json =>
            {
                var datetimeString = json.ToString(Formatting.None);
                if (datetimeString.Equals("{}"))
                {
                    return;
                }

                var data = JsonConvert.DeserializeObject<ServerDateTime>((string) datetimeString);
                serverDateTime = ParseDateTime.ParseDateTimeWithFormat(data.datetime);
                var serverTimeOffsetInSeconds = (serverDateTime - Player.DateTimeUtcNow()).Value.TotalSeconds;
                Player.serverTimeOffsetInSeconds = serverTimeOffsetInSeconds;
                success.Invoke();
            },
            failed, () =>
            {
                Quit.try_down_with_logging(Quit.Operation.TRY_DOWN_KVKK, this, success);
                failed.Invoke();
            }, 20, 5
        ));
    }
    
    /// <summary>
    /// Logs the raw compact reply before the empty-object check and parses with
    /// ParseDateTimeDeneme; the rest matches CheckTimeIfQuit.
    /// </summary>
    public void CheckTimeIfQuitWhenPaused(UnityAction success, UnityAction failed)
    {
        StartCoroutine(Get("ServerDate?api_ver="+Player.ApiVersion, 
            json =>
            {
                var datetimeString = json.ToString(Formatting.None);
                Debug.Log(datetimeString);
                if (datetimeString.Equals("{}"))
                {
                    return;
                }

                var data = JsonConvert.DeserializeObject<ServerDateTime>((string) datetimeString);
                serverDateTime = ParseDateTime.ParseDateTimeDeneme(data.datetime);
                var serverTimeOffsetInSeconds = (serverDateTime - Player.DateTimeUtcNow()).Value.TotalSeconds;
                Player.serverTimeOffsetInSeconds = serverTimeOffsetInSeconds;
                success.Invoke();
            },
            failed, () =>
            {
                Quit.try_down_with_logging(Quit.Operation.TRY_DOWN_KVKK, this, success);
                failed.Invoke();
            }, 20, 0
        ));
    }
    
    /// <summary>
    /// The second failure slot passes failedWithCallback to Quit.try_down_with_popup_action and
    /// then calls failed; parsing uses ParseDateTimeOldMethod and Get receives 5 and 3.
    /// </summary>
    public void CheckTimeIfQuitWhenPausedForGifts(UnityAction success, UnityAction failed, UnityAction failedWithCallback)
    {
        StartCoroutine(Get("ServerDate?api_ver="+Player.ApiVersion, 
            json =>
            {
                var datetimeString = json.ToString(Formatting.None);
                if (datetimeString.Equals("{}"))
                {
                    return;
                }

                var data = JsonConvert.DeserializeObject<ServerDateTime>((string) datetimeString);
                serverDateTime = ParseDateTime.ParseDateTimeOldMethod(data.datetime);
                var serverTimeOffsetInSeconds = (serverDateTime - Player.DateTimeUtcNow()).Value.TotalSeconds;
                Player.serverTimeOffsetInSeconds = serverTimeOffsetInSeconds;
                success.Invoke(); 
            },
            failed, () =>
            {
                Quit.try_down_with_popup_action(Quit.Operation.TRY_DOWN_KVKK, this, failedWithCallback);
                failed.Invoke();
            }, 5, 3
        ));
    }

    /// <summary>
    /// Parses unless the reply is false and then always calls success; Get receives 2 and 0.
    /// </summary>
    public void CheckTimeWithDstWithPopup(UnityAction success, UnityAction failed)
    {
            StartCoroutine(Get("ServerDate?api_ver="+Player.ApiVersion, 
                json =>
                {
                    var datetimeString = json.ToString(Formatting.None);
                    if (!datetimeString.Equals("false"))
                    {
                        var data = JsonConvert.DeserializeObject<ServerDateTime>((string) datetimeString);
                        serverDateTime = ParseDateTime.GetDate(data.datetime);
                        var serverTimeOffsetInSeconds = (serverDateTime - Player.DateTimeUtcNow()).Value.TotalSeconds;
                        Player.serverTimeOffsetInSeconds = serverTimeOffsetInSeconds;
                    }

                    success.Invoke();
                },
                failed, failed, 2, 0
            ));
    }

    /// <summary>
    /// Skips parsing only for an empty object yet still calls success, unlike CheckTime, which
    /// returns with no callback at all.
    /// </summary>
    public void CheckTimeWithTimeOutWithPopup(UnityAction success, UnityAction failed)
    {
        StartCoroutine(Get("ServerDate?api_ver="+Player.ApiVersion, 
            json =>
            {
                var datetimeString = json.ToString(Formatting.None);
                if (!datetimeString.Equals("{}"))
                {
                    var data = JsonConvert.DeserializeObject<ServerDateTime>((string) datetimeString);
                    serverDateTime = ParseDateTime.GetDate(data.datetime);
                    var serverTimeOffsetInSeconds = (serverDateTime - Player.DateTimeUtcNow()).Value.TotalSeconds;
                    Player.serverTimeOffsetInSeconds = serverTimeOffsetInSeconds;
                }

                success.Invoke();
            },
            failed, failed, 10, 0
        ));
    }

    /// <summary>
    /// Same flow as CheckTimeWithDstWithPopup with 5 and 0 passed to Get.
    /// </summary>
    public void CheckTimeWithDstWithPopupWithoutLoading(UnityAction success, UnityAction failed)
    {
        StartCoroutine(Get("ServerDate?api_ver="+Player.ApiVersion, 
            json =>
            {
                var datetimeString = json.ToString(Formatting.None);
                if (!datetimeString.Equals("false"))
                {
                    var data = JsonConvert.DeserializeObject<ServerDateTime>((string) datetimeString);
                    serverDateTime = ParseDateTime.GetDate(data.datetime);
                    var serverTimeOffsetInSeconds = (serverDateTime - Player.DateTimeUtcNow()).Value.TotalSeconds;
                    Player.serverTimeOffsetInSeconds = serverTimeOffsetInSeconds;
                }

                success.Invoke();
            },
            failed, failed, 5, 0
        ));
    }

    /// <summary>
    /// Same as CheckTimeWithDstWithPopup, including the 2 and 0 passed to Get.
    /// </summary>
    public void CheckTimeOnPauseWithPopup(UnityAction success, UnityAction failed)
    {
        StartCoroutine(Get("ServerDate?api_ver="+Player.ApiVersion, 
            json =>
            {
                var datetimeString = json.ToString(Formatting.None);
                if (!datetimeString.Equals("false"))
                {
                    var data = JsonConvert.DeserializeObject<ServerDateTime>((string) datetimeString);
                    serverDateTime = ParseDateTime.GetDate(data.datetime);
                    var serverTimeOffsetInSeconds = (serverDateTime - Player.DateTimeUtcNow()).Value.TotalSeconds;
                    Player.serverTimeOffsetInSeconds = serverTimeOffsetInSeconds;
                }

                success.Invoke();
            },
            failed, failed, 2, 0
        ));
    }

    /// <summary>
    /// Like CheckTimeWithDstWithPopupWithoutLoading but parses with ParseDateTimeS.
    /// </summary>
    public void CheckTimeWithDst(UnityAction success, UnityAction failed)
    {
        StartCoroutine(Get("ServerDate?api_ver="+Player.ApiVersion, 
            json =>
            {
                var datetimeString = json.ToString(Formatting.None);
                if (!datetimeString.Equals("false"))
                {
                    var data = JsonConvert.DeserializeObject<ServerDateTime>((string) datetimeString);
                    serverDateTime = ParseDateTime.ParseDateTimeS(data.datetime);
                    var serverTimeOffsetInSeconds = (serverDateTime - Player.DateTimeUtcNow()).Value.TotalSeconds;
                    Player.serverTimeOffsetInSeconds = serverTimeOffsetInSeconds;
                }

                success.Invoke();
            },
            failed, failed, 5, 0
        ));
    }
}
