/*
 * Flags likely clock tampering each time the game starts or resumes, by counting suspicious events
 * in the player's saved detection data. Each start or resume records the current UTC time,
 * compares it with the previous recorded time, then compares the device clock with a server time.
 * Either check can add one to the shared counter. Once the counter reaches three, both checks stop
 * running, and the result is sent online and saved through Player.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Events;
using System.Collections.Generic;
using System;
using SimpleJSON;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class ServerDateTime {
    public string datetime;
}

public class DetectionOfCheatingData
{
    /// <summary>
    /// Counts suspicious events; both checks stop once it reaches _cheatingTime.
    /// </summary>
    public int cheatingWasDetected;
    public bool detectionOfCheatingWasNotSavedOnline;
    public List<DateTime> datesWhenGameStartedOrResumed = new List<DateTime>();
}

public class DetectionOfCheating : MonoBehaviour
{
    DetectionOfCheatingData _detectionOfCheating;

    /// <summary>
    /// Allowed gap in minutes between device and server clocks before a detection counts.
    /// </summary>
    const int _minutestTime = 70;
    const int _cheatingTime = 3;

    void Start()
    {
        _detectionOfCheating = Player.Instance.detectionOfCheatingData;
        OnGameStartedOrResumed(true);
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus)
            OnGameStartedOrResumed(false);
    }

    void OnGameStartedOrResumed(bool repeatFunctionIfCheatingWasNotChecked)
    {
        _detectionOfCheating.datesWhenGameStartedOrResumed.Add(DateTime.UtcNow);
        TryToCheckAreDatesInCorrectOrder();
        TryToCheckServerTime(repeatFunctionIfCheatingWasNotChecked);
    }

    bool WasCheatingDetectedSeveralTimes()
    {
        return _detectionOfCheating.cheatingWasDetected >= _cheatingTime;
    }

    void TryToCheckServerTime(bool repeatFunctionIfCheatingWasNotChecked = false)
    {
        if (!WasCheatingDetectedSeveralTimes())
        {
            // Only the first call after Start may reuse the cached server time; resumes always
            // request a fresh one.
            if (repeatFunctionIfCheatingWasNotChecked && ApiManager.Instance.serverDateTime != null)
            {
                TryToCheckServerTime(ApiManager.Instance.serverDateTime.Value);
            }
            else
            {
                ApiManager.Instance.GetTime(delegate (JObject result) {
                    ServerDateTime dateTime = JsonConvert.DeserializeObject<ServerDateTime>(result.ToString(Formatting.None));
                    DateTime dt = ParseDateTime.GetDate(dateTime.datetime);
                    TryToCheckServerTime(dt);
                });
            }
        }
    }

    void TryToCheckServerTime(DateTime dt)
    {
        // For example, a device clock 90 minutes ahead of the server gives a gap over 70, so the
        // counter rises by one.
        _detectionOfCheating.cheatingWasDetected += Math.Abs((DateTime.UtcNow - dt).TotalMinutes) > _minutestTime ? 1 : 0;
        if (WasCheatingDetectedSeveralTimes())
        {
            SaveDetectionOfCheatingOnline();
            Player.Instance.SaveDetectionOfCheating(_detectionOfCheating);
        }
    }

    void TryToCheckAreDatesInCorrectOrder()
    {
        if (!WasCheatingDetectedSeveralTimes())
        {
            // Only the last two timestamps are kept, so each comparison is between this start and
            // the one before.
            while (_detectionOfCheating.datesWhenGameStartedOrResumed.Count > 2)
            {
                _detectionOfCheating.datesWhenGameStartedOrResumed.RemoveAt(0);
            }

            if (_detectionOfCheating.datesWhenGameStartedOrResumed.Count == 2)
            {
                // A newer timestamp earlier than the previous one means the clock moved backwards,
                // for example after being set back a day.
                _detectionOfCheating.cheatingWasDetected += _detectionOfCheating.datesWhenGameStartedOrResumed[1] < _detectionOfCheating.datesWhenGameStartedOrResumed[0] ? 1 : 0;
                if (WasCheatingDetectedSeveralTimes())
                {
                    SaveDetectionOfCheatingOnline();
                }
            }
            // Saves even with no detection, so the trimmed timestamp list persists.
            Player.Instance.SaveDetectionOfCheating(_detectionOfCheating);
        }
    }

    void SaveDetectionOfCheatingOnline()
    {
        ApiManager.Instance.SaveDetectionOfCheating(delegate {
            // The first callback clears the not-saved flag and the second sets it, leaving a
            // record of whether the upload went through.
            _detectionOfCheating.detectionOfCheatingWasNotSavedOnline = false;
        }, delegate {
            _detectionOfCheating.detectionOfCheatingWasNotSavedOnline = true;
        });
    }
}
