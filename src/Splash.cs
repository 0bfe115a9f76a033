/*
 * Holds the splash screen for a set number of seconds, then loads the next scene asynchronously.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour
{
    [SerializeField] private float _splashTime = 3;
    
    [System.Diagnostics.DebuggerHidden]
    private IEnumerator Start()
    {
        yield return new WaitForSeconds(_splashTime);
        // A saved nick selects the game scene; without one, the registration scene loads.
        SceneManager.LoadSceneAsync(PlayerPrefs.HasKey("savegame nick") ? SharedData.SCENENAME_GAME : SharedData.SCENENAME_REGISTER);
    }
}
