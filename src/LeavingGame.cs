/*
 * Shows a confirmation panel when Escape is pressed; choosing Yes pauses music, stops sounds, sets
 * a static flag and quits, while No asks the panel manager to close the panel.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LeavingGame: MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by all instances; it is set only in YesCallback, just before
    /// quitting.
    /// </summary>
    public static bool gameWasClosed;
    
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) &&
            !PanelManager.Instance.IsPanelVisible(Panel.LeavingGame))
        {
            ShowPanel();
        }
    }

    public void ShowPanel()
    {
        PanelManager.Instance.ShowPanel(
            gameObject,
            string.Empty,
            Background.Fireworks,
            Panel.LeavingGame,
            true,
            Direction.Right,
            YesButton,
            null,
            null,
            null,
            null,
            false, false, false, true);
    }

    private static void YesButton(GameObject panel)
    {
        // Needs child objects named Yes and No, each with a Button.
        panel.transform.Find("Yes").GetComponent<Button>().onClick.AddListener(YesCallback);
        panel.transform.Find("No").GetComponent<Button>().onClick.AddListener(() =>
        {
            PanelManager.Instance.TryToClosePanel(Panel.LeavingGame);
        });
    }

    private static void YesCallback()
    {
        ANAMusic.OnApplicationPause(true);
        Sounds.Instance.OnApplicationQuit();
        gameWasClosed = true;
        Application.Quit();
    }
}
