/*
 * Checks and fixes Firebase dependencies when the scene starts, then reads the default Firebase
 * app if they are available, or logs the resolved status otherwise.
 */
using System;
using UnityEngine;
using Firebase;

public class CrashlyticsInit : MonoBehaviour
{
    void Start()
    {
        FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task => {
            var dependencyStatus = task.Result;
            if (dependencyStatus == DependencyStatus.Available) {
                FirebaseApp app = FirebaseApp.DefaultInstance;
            } else {
                Debug.LogError(String.Format(
                    "Could not resolve all Firebase dependencies: {0}", dependencyStatus));
            }
        });
    }
}
