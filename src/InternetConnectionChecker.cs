/*
 * Reports internet connectivity to callers through callbacks and reuses the last result for a
 * short time. A request within five seconds of the last finished check gets that result at once.
 * Otherwise its callback is queued and, unless a check is already running, a coroutine checks
 * network reachability and then pings a fixed address. Every queued callback then receives the
 * same outcome.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class InternetConnectionChecker : Singleton<InternetConnectionChecker> {
    protected InternetConnectionChecker() {}

    private const string PingAddress = "8.8.8.8"; //Google Public DNS
    private const int PingTimeout = 5;
    private const float KeepConnectionMaxCheckDurationInSeconds = 5f;
    private float _startTime;
    private bool _connectionResult;
    private bool _isLoading;
    private readonly List<UnityAction<bool>> _callbacks = new List<UnityAction<bool>>();
    private bool _isCompleted = true;

    private void _CheckConnection(UnityAction<bool> callback) {
        // `_isCompleted` starts true, so the first request always starts a check; after any
        // completion it stays false, so only elapsed time decides reuse.
        if (!_isCompleted && Time.time - _startTime < KeepConnectionMaxCheckDurationInSeconds) {
            callback(_connectionResult);
        }
        else {
            AddCallback(callback);
            // Only one coroutine runs at a time; later callers just join the queue.
            if (!_isLoading) {
                StartCoroutine(IsConnectedCoroutine());
            }
        }
    }
    
    private void CompleteWithResult(bool result) {
        _startTime = Time.time;
        _connectionResult = result;
        // The result is stored as fresh before the callbacks run, so a callback that calls
        // `CheckConnection` again gets the stored result directly instead of adding to the list
        // being iterated.
        _isCompleted = false;
        foreach (var callback in _callbacks) {
            callback(result);
        }
        _callbacks.Clear();
        _isLoading = false;
    }

    [System.Diagnostics.DebuggerHidden]
    private IEnumerator IsConnectedCoroutine() {
        _isLoading = true;
        if (!IsNetworkReachable()) {
            CompleteWithResult(false);
            yield break;
        }
        var ping = new Ping(PingAddress);
        var timeout = Time.time;
        while (!ping.isDone) {
            if (Time.time - timeout >= PingTimeout) {
                // After five seconds without a reply, `ping.isDone` is normally false here.
                CompleteWithResult(ping.isDone);
                yield break;
            }
            yield return null;
        }
        CompleteWithResult(ping.isDone);
    }

    private void AddCallback(UnityAction<bool> callback) {
        _callbacks.Add(callback);
    }

    private static bool IsNetworkReachable() {
        return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ||
               Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork;
    }

    public static void CheckConnection(UnityAction<bool> callback) {
        Instance._CheckConnection(callback);
    }
}
