/*
 * Gives the next 23:00 boundary after a given time, or after now; a testing flag shortens the wait
 * to ten seconds.
 */
using System;
using UnityEngine;

public class PeriodOfTime
{
    #region Evening 

    public static DateTime GetEveningDateTime()
    {
        if (Singleton<Testing>.Instance != null && Singleton<Testing>.Instance.dailyLoginShorterTime)
            return DateTime.UtcNow.AddSeconds(10);

        return GetNextDateTime(DateTime.UtcNow);
    }

    private static DateTime GetNextDateTime(DateTime timeUtcNow)
    {
        var limitTime = new DateTime(timeUtcNow.Year, timeUtcNow.Month, timeUtcNow.Day, 23, 0, 0);
        // The comparison is strict, so 22:30 gives 23:00 the same day, 23:30 gives 23:00 the next
        // day, and exactly 23:00 returns itself.
        if (timeUtcNow > limitTime)
            limitTime = limitTime.AddDays(1);
        return limitTime;
    }

    public static DateTime GetEveningDateTime(DateTime DateTime)
    {
        return GetNextDateTime(DateTime);
    }

    #endregion
}
