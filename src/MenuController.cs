/*
 * Moves from the menu to the Game scene on login.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuController : MonoBehaviour
{
    public void LoginClick()
    {
        SceneManager.LoadScene("Game");
    }
}
