/*
 * Stores the first-run UTC time in PlayerPrefs and, on each start, launches the prompt coroutine
 * only when the whole days elapsed since then are positive and even.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class iOSReviewPrompt : MonoBehaviour
{
    [Tooltip("Delay before showing the review prompt. Avoid showing the prompt immediately so that users are more engaged when it pops up.")]
    [SerializeField] private uint ShowReviewPromptAfterSeconds = 120;

    const string kISODateKey = "iOSReviewPrompt.StartedShowingISODate";

    void Start() {
        int days = GetDaysSinceStartedShowingPrompt();
        if(days > 0) {
            // For example, 3 days skips the prompt and 4 days starts it.
            if (days % 2 == 0) {
                StartCoroutine(ShowiOSReviewPrompt(ShowReviewPromptAfterSeconds));
            }
        }
    }

    int GetDaysSinceStartedShowingPrompt() {
        string dateString;
        if (PlayerPrefs.HasKey(kISODateKey)) {
            dateString = PlayerPrefs.GetString(kISODateKey);
        } else {
            // The round-trip "o" format keeps the UTC marker, so parsing with RoundtripKind
            // restores a UTC value for the subtraction below.
            dateString = DateTime.UtcNow.ToString("o");
            PlayerPrefs.SetString(kISODateKey, dateString);
            PlayerPrefs.Save();
        }

        DateTime prevDate;
        if (DateTime.TryParse(dateString, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out prevDate)) {
            TimeSpan timeSinceDate = DateTime.UtcNow - prevDate;
            // Days truncates, so 47 hours counts as 1.
            return timeSinceDate.Days;
        } else {
            // An unparseable stored string yields 0, so Start launches nothing.
            return 0;
        }
    }

    IEnumerator ShowiOSReviewPrompt(uint delaySeconds) {
        yield return null;
    }
}
