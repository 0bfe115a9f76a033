/*
 * Accepts a name only if it matches the pattern and has no run of two or more spaces.
 */
using System.Text.RegularExpressions;

public class RegexConstantsAndFunction
{
    public const int MIN_LENGTH = 3;
    public const int MAX_LENGTH = 16;

    /// <summary>
    /// Matches at least three characters; the first is a letter or digit, and the last is never a
    /// space.
    /// </summary>
    private const string NAME_REGEX = @"^[0-9a-zA-Z][0-9a-zA-Z-_ ]+[0-9a-zA-Z-_]$";
    private const string TOO_MANY_SPACES = @" {2,}";


    public static bool NameIsCorrect(string name)
    {
        Regex ncRegex = new Regex(NAME_REGEX);
        Regex s2Regex = new Regex(TOO_MANY_SPACES);

        return ncRegex.IsMatch(name) && !s2Regex.IsMatch(name);
    }
}
