/*
 * Opens the report-result panel through the shared panel manager. A setup callback shows either
 * the thank-you block or the error block and wires the Close button, and a later callback closes
 * the report form only after a successful send.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the outcome of sending a problem report: a thank-you note on success, an error note otherwise.
/// </summary>
public class ReportProblemResultPanel : Singleton<ReportProblemResultPanel>
{
    public void ShowPanel(bool showThankYou)
    {
        PanelManager.Instance.ShowPanel(
            this.gameObject,
            "",
            Background.MediumOrange,
            Panel.ReportProblemResult,
            false,
            null,
            (gObj) =>
            {
                var thankYouInfo = gObj.transform.Find("Thank you information").gameObject;
                // The two blocks get opposite flags, so exactly one of them is visible.
                thankYouInfo.SetActive(showThankYou);
                var somethingWentWrongInfo = gObj.transform.Find("Something went wrong information").gameObject;
                somethingWentWrongInfo.SetActive(!showThankYou);
                var faderButton = gObj.transform.Find("Close").GetComponent<Button>();
                faderButton.onClick.AddListener(CloseResultPanel);
            },
            null,
            null,
            null,
            () =>
            {
                // On failure the report form stays open.
                if (showThankYou)
                {
                    PanelManager.Instance.TryToClosePanel(Panel.ReportProblem);
                }
            },
            false,
            false,
            false,
            true
        );
    }

    /// <summary>
    /// Closes the result panel by its Panel id rather than through this instance.
    /// </summary>
    private static void CloseResultPanel()
    {
        PanelManager.Instance.TryToClosePanel(Panel.ReportProblemResult);
    }
}
