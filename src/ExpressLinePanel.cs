/*
 * Opens the express line panel through PanelManager and, once the panel is shown, wires its
 * watch-ad button; a click plays an ad with ExpressLine's Accelerate as the callback, closes the
 * panel and logs the watched ad.
 */
using UnityEngine;

public class ExpressLinePanel : MonoBehaviour
{
	public void ShowPanel()
	{
		Singleton<PanelManager>.Instance.ShowPanel(base.gameObject, "Ekspresowa Linia", Background.ExpressLine, Panel.ExpressLine, true, Direction.Right, OnPanelShown, null, null, null, null, false, false, false, true);
	}

	private static void OnPanelShown(GameObject go)
	{
		ExpressLinePanelUI component = go.GetComponent<ExpressLinePanelUI>();
		component.watchAd.onClick.AddListener(OnWatchAdClicked);
	}

	private static void OnWatchAdClicked()
	{
		// Accelerate is handed to the ad as a delegate rather than called here.
		Singleton<Ads>.Instance.ShowAd(Singleton<ExpressLine>.Instance.Accelerate, true);
		Singleton<PanelManager>.Instance.TryToClosePanel(Panel.ExpressLine);
		AnalyticsEvents.EventsManagerMethods.OnAdWasWatched("Zakładka ekspresowa Linia");
	}
}
