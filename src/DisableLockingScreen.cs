/*
 * Keeps the device screen from sleeping while the game runs.
 */
using UnityEngine;

public class DisableLockingScreen : MonoBehaviour
{
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
}
