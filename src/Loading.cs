/*
 * Shows and hides two loading panels through PanelManager. A full-screen scene-loading panel
 * covers one frame on Start while the rails object is hidden. A waiting panel is tied to the
 * request URL it was shown for, and only a hide call with that same URL closes it. The static flag
 * lets a caller skip the Start panel for one scene; Start sets it back to true.
 */
using UnityEngine;
using System.Collections;

public class Loading : Singleton<Loading>
{    
    public GameObject rails;    
    
    [HideInInspector] public string waitingForServerResponseUrl;

    public static bool showPanelInStartFunction = true;

    #region SceneLoadingPanel

    public void ShowSceneLoadingPanel()
    {
        PanelManager.Instance.ShowPanel(
            gameObject,
            string.Empty,
            Background.LargeRectangular,
            Panel.SceneLoading,
            false,
            null,
            null,
            null, null, null, null, false, true, false, true);
    }

    private IEnumerator HidePanelAndShowRailsInNextFrame()
    {
        // Waiting one frame keeps the scene-loading panel up for at least a frame before it closes
        // and the rails reappear.
        yield return null;

        PanelManager.Instance.TryToClosePanel(Panel.SceneLoading);
        rails.SetActive(true);
    }

    #endregion

    #region ShowPanelInStartFunction

    private void Start()
    {
        if (showPanelInStartFunction)
        {
            rails.SetActive(false);
            ShowSceneLoadingPanel();
            StartCoroutine(HidePanelAndShowRailsInNextFrame());
        }

        // Reset after every Start, so setting the flag false skips the panel for the next Start
        // only.
        showPanelInStartFunction = true;
    }

    #endregion

    #region WaitingForServerResponsePanel
    public void ShowWaitingForServerResponsePanel(string _waitingForServerResponseUrl)
    {
        // Overwrites any earlier URL, so only the latest request can close the panel.
        waitingForServerResponseUrl = _waitingForServerResponseUrl;

        PanelManager.Instance.ShowPanel(
            gameObject,
            string.Empty,
            Background.SmallSeaGreen,
            Panel.WaitingForServerResponse,
            false,
            null,
            ((GameObject panelGameObject) => { panelGameObject.transform.Find("Loading").GetComponent<Animator>().SetBool("Slow pulse", true); }),
            null, null, null, null, false, true, false, true);
    }

    public void TryToHideWaitingForServerResponsePanel(string _waitingForServerResponseUrl)
    {
        // A call with a different URL leaves the panel open, because a response to an older
        // request must not hide the current wait.
        if (string.Equals(waitingForServerResponseUrl, _waitingForServerResponseUrl))
        {
            PanelManager.Instance.TryToClosePanel(Panel.WaitingForServerResponse);
            // Clearing the URL lets StopCurrentWaiting see that nothing is pending.
            waitingForServerResponseUrl = string.Empty;
        }
    }

    public void StopCurrentWaiting()
    {
        if (!string.IsNullOrEmpty(waitingForServerResponseUrl))
            TryToHideWaitingForServerResponsePanel(waitingForServerResponseUrl);
    }

    public IEnumerator CheckIfNoInternetConnectionConditionIsMet()
    {
        yield return null;
        // Only a failed check reacts; a working connection does nothing.
        InternetConnectionChecker.CheckConnection(isOn =>
        {
            if (!isOn)
                Singleton<NoInternetConnection>.Instance.OnNoInternetConnection(false);
        });
    }
    #endregion
}
