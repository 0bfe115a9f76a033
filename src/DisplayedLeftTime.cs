using System;
using UnityEngine;

public class DisplayedLeftTime : MonoBehaviour
{
    private static string Hours(TimeSpan time)
    {
        // Whole days are folded into the hour count, so 90000 seconds (one day, one hour) gives 25
        // rather than 01.
        return (time.Days * 24 + time.Hours).ToString().PadLeft(2, '0');
    }

    public static string WithoutSquareBrackets(float seconds)
    {
        TimeSpan time = TimeSpan.FromSeconds(seconds);
        return Hours(time) + "h" + Minutes(time, 2) + "m" + Seconds(time) + "s";
    }

    private static string Minutes(TimeSpan time, int length = 2)
    {
        return time.Minutes.ToString().PadLeft(length, '0');
    }

    public static string WithSquareBrackets(float seconds)
    {
        TimeSpan time = TimeSpan.FromSeconds(seconds);
        // Leading zero units are dropped: 45 s gives [45s], 303 s gives [05m03s], and an hour or
        // more shows all three units.
        if (time.TotalHours < 1 && time.Minutes == 0)
        {
            return "[" + Seconds(time) + "s]";
        }
        if (time.TotalHours < 1)
        {
            return "[" + Minutes(time, 2) + "m" + Seconds(time) + "s]";
        }
        return "[" + Hours(time) + "h" + Minutes(time, 2) + "m" + Seconds(time) + "s]";
    }

    public static string WithoutSquareBracketsAndWithoutZeros(float seconds)
    {
        // The quarter second pushes values just below a unit boundary over it, so 59.8 s becomes
        // 1m; each zero component is then omitted, so 3600 s gives 1h.
        TimeSpan time = TimeSpan.FromSeconds(seconds + 0.25f);
        string days = (time.Days == 0) ? string.Empty : time.Days.ToString() + "d";
        string hours = (time.Hours == 0) ? string.Empty : time.Hours.ToString() + "h";
        string minutes = (time.Minutes == 0) ? string.Empty : time.Minutes.ToString() + "m";
        string secs = (time.Seconds == 0) ? string.Empty : time.Seconds.ToString() + "s";
        // Anything at or below one second, including zero or negative input, is shown as 1s.
        if (time.TotalSeconds <= 1)
        {
            return "1s";
        }
        return days + hours + minutes + secs;
    }

    public static string WithoutSquareBracketsOnlyMinutesAndSeconds(float seconds)
    {
        TimeSpan time = TimeSpan.FromSeconds(seconds);
        // Only the minutes component is used, so 3725 s gives 2:05.
        return Minutes(time, 1) + ":" + Seconds(time);
    }

    public static string WithoutSquareBracketsAndWithoutZerosOnlyMinutes(float seconds)
    {
        // Convert.ToInt32 rounds to the nearest minute: 90 s plus 0.25 is about 1.504 minutes,
        // giving 2m.
        return Convert.ToInt32(TimeSpan.FromSeconds(seconds + 0.25f).TotalMinutes).ToString() + "m";
    }

    private static string Seconds(TimeSpan time)
    {
        return time.Seconds.ToString().PadLeft(2, '0');
    }

    public static string WithoutSquareBracketsAndWithoutZerosOnlyHoursAndMinutes(float seconds)
    {
        TimeSpan time = TimeSpan.FromSeconds(seconds + 0.25f);
        string minutes = time.Minutes.ToString() + "m";
        if (time.TotalHours < 1)
        {
            return minutes;
        }
        // 5400 s gives 1.5 total hours, floored to 1, plus 30m.
        return Convert.ToInt32(Math.Floor(time.TotalHours)).ToString() + "h" + minutes;
    }
}
