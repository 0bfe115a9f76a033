using System;
using UnityEngine;

public class DisplayedLeftTime : MonoBehaviour
{
    private static string Hours(TimeSpan A)
    {
        return (A.Days * 24 + A.Hours).ToString().PadLeft(2, '0');
    }

    public static string WithoutSquareBrackets(float A)
    {
        TimeSpan B = TimeSpan.FromSeconds((double)A);
        return Hours(B) + "h" + Minutes(B, 2) + "m" + Seconds(B) + "s";
    }

    private static string Minutes(TimeSpan A, int B = 2)
    {
        return A.Minutes.ToString().PadLeft(B, '0');
    }

    public static string WithSquareBrackets(float A)
    {
        TimeSpan B = TimeSpan.FromSeconds((double)A);
        if (B.TotalHours < 1 && B.Minutes == 0)
        {
            return "[" + Seconds(B) + "s]";
        }
        if (B.TotalHours < 1)
        {
            return "[" + Minutes(B, 2) + "m" + Seconds(B) + "s]";
        }
        return "[" + Hours(B) + "h" + Minutes(B, 2) + "m" + Seconds(B) + "s]";
    }

    public static string WithoutSquareBracketsAndWithoutZeros(float A)
    {
        TimeSpan B = TimeSpan.FromSeconds((double)(A + 0.25f));
        string A2 = (B.Days == 0) ? string.Empty : B.Days.ToString() + "d";
        string A3 = (B.Hours == 0) ? string.Empty : B.Hours.ToString() + "h";
        string A4 = (B.Minutes == 0) ? string.Empty : B.Minutes.ToString() + "m";
        string A5 = (B.Seconds == 0) ? string.Empty : B.Seconds.ToString() + "s";
        if (B.TotalSeconds <= 1)
        {
            return "1s";
        }
        return A2 + A3 + A4 + A5;
    }

    public static string WithoutSquareBracketsOnlyMinutesAndSeconds(float A)
    {
        TimeSpan B = TimeSpan.FromSeconds((double)A);
        return Minutes(B, 1) + ":" + Seconds(B);
    }

    public static string WithoutSquareBracketsAndWithoutZerosOnlyMinutes(float A)
    {
        return Convert.ToInt32(TimeSpan.FromSeconds((double)(A + 0.25f)).TotalMinutes).ToString() + "m";
    }

    private static string Seconds(TimeSpan A)
    {
        return A.Seconds.ToString().PadLeft(2, '0');
    }

    public static string WithoutSquareBracketsAndWithoutZerosOnlyHoursAndMinutes(float A)
    {
        TimeSpan B = TimeSpan.FromSeconds((double)(A + 0.25f));
        string A2 = Convert.ToInt32(B.Minutes).ToString() + "m";
        if (B.TotalHours < 1)
        {
            return A2;
        }
        return Convert.ToInt32(Math.Floor(B.TotalHours)).ToString() + "h" + A2;
    }
}
