/*
 * Opens the server-problem panel through PanelManager if it isn't already visible and wires its
 * Close button; the static flag swaps in a date-check message and is cleared by a ShowPanel
 * callback.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class ProblemWithServer : Singleton<ProblemWithServer>
{
	public void TryToShowPanel()
	{
		// This guard stops a second copy of the panel from being shown.
		if (!Singleton<PanelManager>.Instance.IsPanelVisible(Panel.ProblemWithServer))
		{
			Singleton<PanelManager>.Instance.ShowPanel(base.gameObject, string.Empty, Background.Blurry, Panel.ProblemWithServer, true, new Direction?(Direction.Left), delegate(GameObject content)
			{
				if (ProblemWithServer.showWrongDateInformation)
				{
					content.transform.Find("Information").GetComponent<Localize>().Term = LocalizationManager.GetTerm("Wystąpił problem z serwerem. Sprawdź czy data na Twoim urządzeniu jest prawidłowa.");
				}
				content.transform.Find("Close").GetComponent<Button>().onClick.AddListener(delegate()
				{
					Singleton<PanelManager>.Instance.TryToClosePanel(Panel.ProblemWithServer);
				});
			}, null, null, null, delegate()
			{
				// Once this runs, the flag must be set again for the date message to show next
				// time.
				ProblemWithServer.showWrongDateInformation = false;
			}, false, false, false, true);
		}
	}

	public static bool showWrongDateInformation;
}
