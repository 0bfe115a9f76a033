/*
 * Turns numbers into short display strings. Ulong and long values are divided by a power of a
 * thousand, cut to three characters by FormatText, and given a suffix from K up to ad. Big_Integer
 * values use a static suffix list (K, M, then two-letter pairs aa to zz), filled on first use, and
 * keep two rounded decimals. Separate helpers group digits with spaces or trim float decimals.
 */
using UnityEngine;
using System.Collections.Generic;

public class DisplayedAmount
{
    /// <summary>
    /// Filled only once, by the first Big_Integer call; later calls reuse it.
    /// </summary>
    private static List<string> _sufixes = new List<string>();
    private static string FormatText(string number)
    {
        // Commas become dots so the checks below work with either decimal separator.
        number = number.Replace(",", ".");
        int maxLength = 3;
        if (number.Length < maxLength)
        {
            return number;
        }
        // Keeping three characters truncates rather than rounds: 1.234 becomes "1.2", and 12.345
        // becomes "12." and then "12".
        number = number.Substring(0, maxLength);
        if (number[number.Length - 1] == '.')
        {
            return number.Replace(".", string.Empty);
        }
        else
        {
            // Drops a trailing ".0", so 1050 gives 1.05, then "1.0", then "1".
            return number.Replace(".0", string.Empty);
        }
    }
    public static string GetDisplayedAmount(ulong number)
    {
        // Index n is the suffix for 1000^(n+1).
        List<string> suffixes = new List<string> {"K", "M", "aa", "ab", "ac", "ad"};
        if (number >= 1000000000000000000ul)
        {
            return FormatText((System.Convert.ToDouble(number) / 1e18d).ToString()) + suffixes[5];
        }
        if (number >= 1000000000000000ul)
        {
            return FormatText((System.Convert.ToDouble(number) / 1e15d).ToString()) + suffixes[4];
        }
        if (number >= 1000000000000ul)
        {
            return FormatText((System.Convert.ToDouble(number) / 1e12d).ToString()) + suffixes[3];
        }
        if (number >= 1000000000ul)
        {
            return FormatText((System.Convert.ToDouble(number) / 1e9d).ToString()) + suffixes[2];
        }
        if (number >= 1000000ul)
        {
            return FormatText((System.Convert.ToDouble(number) / 1e6d).ToString()) + suffixes[1];
        }
        if (number >= 1000ul)
        {
            return FormatText((System.Convert.ToDouble(number) / 1000d).ToString()) + suffixes[0];
        }
        return number.ToString();
    }
    public static string GetDisplayedAmountWithSpaces(long number)
    {
        System.Globalization.NumberFormatInfo nfi = (System.Globalization.NumberFormatInfo)System.Globalization.CultureInfo.InvariantCulture.NumberFormat.Clone();
        nfi.NumberGroupSeparator = " ";
        // The "#,0" pattern with a space separator turns 1234567 into "1 234 567".
        return number.ToString("#,0", nfi);
    }
    public static string GetDisplayedAmount(Big_Integer number)
    {
        if (_sufixes.Count == 0)
        {
            _sufixes.Add("K");
            _sufixes.Add("M");
            for (char i = 'a'; i <= 'z'; ++i)
            {
                for (char j = 'a'; j <= 'z'; ++j)
                {
                    _sufixes.Add(i.ToString() + j.ToString());
                }
            }
        }
        if (number < 1000)
        {
            return number.ToString();
        }
        int groupSize = 3;
        int digitCount = number.ToString().Length;
        int power = groupSize;
        int suffixIndex = -1;
        // Each pass adds one digit group. With 7 digits, power ends at 9, goes back to 6, and
        // suffixIndex is 1 ("M").
        while (power < digitCount)
        {
            power += groupSize;
            ++suffixIndex;
        }
        power -= groupSize;
        string integerPart = (number / Big_Integer.Pow(10, power)).ToString();
        string fraction = string.Empty;
        // The digits after the integer part. For 1234567 these are "234567", and the first five
        // give 0.23456, so the result is "1.23M".
        string rest = number.ToString().Substring(integerPart.Length, number.ToString().Length - integerPart.Length);
        if (rest.Length <= 5)
        {
            fraction = (System.Convert.ToDouble(rest.ToString()) / System.Math.Pow(10d, power)).ToString(".00");
        }
        else
        {
            fraction = (System.Convert.ToDouble(rest.ToString().Substring(0, 5)) / System.Math.Pow(10d, 5d)).ToString(".00");
        }
        // When rounding reaches "1.00", the integer part is raised by one: 1999999 gives "2.00M".
        if (fraction.StartsWith("1"))
        {
            integerPart = (number / Big_Integer.Pow(10, power) + 1).ToString();
            fraction = fraction.Substring(1);
        }
        return integerPart + fraction + _sufixes[suffixIndex];
    }
    public static string GetDisplayedAmount(long number)
    {
        return GetDisplayedAmount((ulong)number);
    }
    public static string Get(float number)
    {
        // Shows up to two decimals and drops trailing zeros, so 2.50 becomes "2.5".
        return number.ToString("0.##");
    }
}
