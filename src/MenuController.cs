using Assets.Things_to_be_moved;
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
