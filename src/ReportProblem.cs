/*
 * Sends problem reports through ApiManager's AddErrorReport from three sources: exceptions caught
 * by Unity's log callback, a user-filled form panel, and known Problem values passed in by other
 * code. Start loads the player's persisted record of already-reported problems and subscribes the
 * log handler, and ReportKnownProblem calls Start itself if that has not happened yet. The form
 * panel is built by PanelManager, whose callback binds the inputs and buttons that SendReport
 * later reads. The screenshot helpers capture to a file, then read, downscale, encode and delete
 * it.
 */
using System;
using System.IO;
using Firebase.Crashlytics;
using UnityEngine;
using UnityEngine.UI;
using Application = UnityEngine.Application;
using Screen = UnityEngine.Screen;
using Path = System.IO.Path;

public class ReportProblem : Singleton<ReportProblem>
{
    public const string screenshotFile = "screenshot.png";

    [SerializeField]
    private InputField email;

    [SerializeField]
    private InputField description;

    [SerializeField]
    private Button reportProblemButton;

    private ReportProblemData reportProblemData;

    private const int maxScreenshotHeight = 400;
    private const int minScreenshotHeight = 1;

    /// <summary>
    /// Starts at DateTime's default minimum value, so the first exception after launch always
    /// passes the one-hour check.
    /// </summary>
    private DateTime lastUpdatedLogMessageTime;

    // Start is called before the first frame update
    private void Start()
    {
        // Keeps the log handler from being subscribed twice when ReportKnownProblem has already
        // called Start before Unity does.
        if (reportProblemData != null)
            return;

        reportProblemData = Player.Instance.reportProblemData;
        Application.logMessageReceived += LogMessageReceived;
    }

    /// <summary>
    /// Reports logged exceptions, at most once per hour.
    /// </summary>
    /// <param name="logMessage"></param>
    /// <param name="stackTrace"></param>
    /// <param name="logType"></param>
    private void LogMessageReceived(string logMessage, string stackTrace, LogType logType)
    {
        if (logType == LogType.Exception)
        {
            // The timestamp is set before the request is sent, so a failed send still blocks
            // further reports for an hour. Example: reported at 10:00, another at 10:30 is
            // dropped, one at 11:00 is sent.
            if ((Player.DateTimeUtcNow() - lastUpdatedLogMessageTime).TotalHours >= 1)
            {
                lastUpdatedLogMessageTime = Player.DateTimeUtcNow();
                StartCoroutine(ApiManager.Instance.AddErrorReport($"{logMessage} {stackTrace}",
                    SaveGame.GetSaveGameData()));
            }
        }
    }

    /// <summary>
    /// Takes a screenshot.
    /// </summary>
    public void TakeScreenshot()
    {
        // In the Windows editor an absolute path under persistentDataPath is used; elsewhere only
        // the bare file name is passed.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            ScreenCapture.CaptureScreenshot(Application.persistentDataPath + "/" + screenshotFile);
        }
        else
        {
            ScreenCapture.CaptureScreenshot(screenshotFile);
        }
    }

    /// <summary>
    /// Checks whether the screenshot was saved.
    /// </summary>
    /// <returns><c>true</c> if the screenshot file exists.</returns>
    public bool WasScreenshotSaved()
    {
        return File.Exists(Path.Combine(Application.persistentDataPath, screenshotFile));
    }

    /// <summary>
    /// Gets the screenshot.
    /// </summary>
    /// <returns>The screenshot.</returns>
    public string GetScreenshot()
    {
        string screenshotFilePath = Path.Combine(Application.persistentDataPath, screenshotFile);
        byte[] imageBytes = File.ReadAllBytes(screenshotFilePath);
        // The initial size is replaced by LoadImage with the decoded image's own dimensions.
        Texture2D tex = new Texture2D(Screen.width, Screen.height);
        tex.LoadImage(imageBytes);
        // Uses the screen's aspect, not the image's. Example: 1920x1080 gives 1.777..., so the
        // texture becomes 711x400; screens 400 or fewer pixels tall keep the loaded size.
        float screenProportion = (float)Screen.width / Screen.height;
        if (Screen.height > maxScreenshotHeight)
        {
            TextureScale.Bilinear(tex, Convert.ToInt32(maxScreenshotHeight * screenProportion), maxScreenshotHeight);
        }

        // Deleting the file makes WasScreenshotSaved return false until the next capture.
        File.Delete(screenshotFilePath);
        string screenshot = Convert.ToBase64String(tex.EncodeToPNG());
        Destroy(tex);
        return screenshot;
    }

    /// <summary>
    /// Button event.
    /// </summary>
    public void ShowPanel()
    {
        // When offline the panel is not opened; the offline notice is shown and the related
        // settings buttons are disabled instead.
        if (!NoInternetConnection.Instance.isOnline)
        {
            NoInternetConnection.Instance.OnNoInternetConnection(true);
            SettingsPanel.Instance.TryToDisableReportProblemLoadAndSaveButtons();
            return;
        }

        PanelManager.Instance.ShowPanel(gameObject, "Opcje",
            Background.Large, Panel.ReportProblem, false, null, parameters =>
            {
                email = parameters.transform.Find("Email InputField").GetComponent<InputField>();
                description = parameters.transform.Find("Description InputField").GetComponent<InputField>();
                // The send button is enabled only for a non-empty description, and only
                // re-evaluated when editing ends.
                description.onEndEdit.AddListener(ValidatePossiblyUpdatedReportProblemDescription);

                reportProblemButton = parameters.transform.Find("Report problem").GetComponent<Button>();
                reportProblemButton.onClick.AddListener(SendReport);

                parameters.transform.Find("Back").GetComponent<Button>().onClick.AddListener(() => { PanelManager.Instance.TryToClosePanel(Panel.ReportProblem); });

            }, null, null, null, null, false, false, false, true);
    }

    /// <summary>
    /// Validates the possibly updated report problem description.
    /// </summary>
    /// <param name="newValue">New value.</param>
    private void ValidatePossiblyUpdatedReportProblemDescription(string newValue)
    {
        reportProblemButton.interactable = newValue.Length > 0;
    }


    /// <summary>
    /// Sends report.
    /// </summary>
    private void SendReport()
    {
        // Leaves only the panel background visible while the request is in flight.
        PanelManager.Instance.ShowOnlyBackgroundForPanel(gameObject);

        string reportMessage =
            $"{description.text} {email.text} {SystemInfo.operatingSystem} {SystemInfo.deviceModel} Version: {Application.version}";

        // The message joins description, email, OS, device model and app version with spaces. The
        // first callback shows a positive result, the second closes the form and shows the offline
        // notice, the third shows a negative result.
        StartCoroutine(ApiManager.Instance.AddErrorReport(reportMessage, SaveGame.GetSaveGameData(),
            () => { ReportProblemResultPanel.Instance.ShowPanel(true); },
            () =>
            {
                PanelManager.Instance.TryToClosePanel(Panel.ReportProblem);
                NoInternetConnection.Instance.OnNoInternetConnection(true);
                SettingsPanel.Instance.TryToDisableReportProblemLoadAndSaveButtons();
            },
            () => { ReportProblemResultPanel.Instance.ShowPanel(false); }, true));
    }

    /// <summary>
    /// Reports the known problem.
    /// </summary>
    /// <param name="problem">Problem.</param>
    public void ReportKnownProblem(Problem problem)
    {
        if (reportProblemData == null)
        {
            Start();
        }

        // Each problem is sent at most once across sessions, but it is only recorded in the
        // success callback, so a repeat call before that succeeds sends and logs it again.
        if (!reportProblemData.reportedProblems.Contains(problem))
        {
            Crashlytics.LogException(new Exception(problem.ToString()));

            StartCoroutine(ApiManager.Instance.AddErrorReport($"{problem.ToString()}", SaveGame.GetSaveGameData(),
                () =>
                {
                    reportProblemData.reportedProblems.Add(problem);
                    Player.Instance.SaveReportProblem(reportProblemData);
                }));
        }
    }
}
