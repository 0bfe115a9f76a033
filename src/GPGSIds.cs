/// <summary>
/// Holds one string constant, leaderboard_test, inlined into callers as a literal.
/// </summary>
public static class GPGSIds
{
    public const string leaderboard_test = "LEADERBOARD_ID_PLACEHOLDER";
}
