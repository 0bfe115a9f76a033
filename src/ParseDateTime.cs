using System;
using UnityEngine;

public class ParseDateTime
{
    public static DateTime GetDate(string SourceString)
    {
        // Convert.ToInt64 expects the 64-bit value produced by DateTime.ToBinary, written as a
        // decimal string.
        return DateTime.FromBinary(Convert.ToInt64(SourceString));
    }

    public static DateTime ParseToDateTime(string SourceString)
    {
        // Replacing " UTC" with "Z" turns the suffix into the ISO UTC designator, so
        // AdjustToUniversal returns the same instant with Kind Utc.
        return DateTime.Parse(SourceString.Replace(" UTC", "Z"), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal);
    }

    public static DateTime GetDate(string SourceString, string CreateTimeString)
    {
        if(string.IsNullOrEmpty(SourceString))
        {
            return DateTime.FromBinary(Convert.ToInt64(CreateTimeString));
        }
        int year = Convert.ToInt32(SourceString.Substring(0, 4));
        int month = Convert.ToInt32(SourceString.Substring(5, 2));
        int day = Convert.ToInt32(SourceString.Substring(8, 2));
        int hour = Convert.ToInt32(SourceString.Substring(11, 2));
        int min = Convert.ToInt32(SourceString.Substring(14, 2));
        int sec = Convert.ToInt32(SourceString.Substring(17, 2));
        // Reads only the hour digits of a trailing "+hh:mm" offset; the minutes are ignored.
        int offset = Convert.ToInt32(SourceString.Substring(SourceString.Length - 5, 2));
        bool offsetAdd = SourceString.Substring(SourceString.Length - 6, 1).Equals("-");

        DateTime dt = new DateTime(year, month, day, hour, min, sec);
        // A minus sign adds hours and a plus sign subtracts them, so "2021-03-04T05:06:07+09:00"
        // gives 20:06:07 on March 3.
        return dt.AddHours(offset * (offsetAdd ? 1 : -1));
    }
}
