/// <summary>
/// Builds the endpoint URLs for a versioned REST API. The root is the SECURITY_API_URL environment
/// variable when it is set, otherwise the production constant, followed by "/" and the version. The
/// fixed resource URLs are computed once, when the type initializes. The methods build their paths
/// on each call, and many read Player.Instance.company at that moment, so the player's company must
/// be set before those URLs are requested.
/// </summary>
public static class ApiUrls
{
    /// <summary>
    /// Static readonly initializers run in the order they are written, and the fields below read
    /// this one, so it must stay above them. The referenced constants are compile-time values, so
    /// declaring them at the bottom is fine. With no variable set, the result is the production
    /// base plus "/v1".
    /// </summary>
    private static readonly string _VERSIONED_API_URL = (System.Environment.GetEnvironmentVariable("SECURITY_API_URL") ?? _BASE_API_URL) + "/" + _API_VERSION;

    // Defines resources as this is a REST API

    public static readonly string register = _VERSIONED_API_URL + "/register";
    public static readonly string companies = _VERSIONED_API_URL + "/companies";
    public static readonly string countries = _VERSIONED_API_URL + "/countries";
    /// <summary>
    /// This is the same string as companies; only the field name differs.
    /// </summary>
    public static readonly string registerCompany = _VERSIONED_API_URL + "/companies";
    public static readonly string time = _VERSIONED_API_URL + "/time";

    public static string GetCompanyMembers()
    {
        // C# concatenation treats a null string as empty, so a null company gives
        // ".../companies//members".
        return _VERSIONED_API_URL + "/companies/" + Player.Instance.company + "/members";
    }

    public static string GetOrAddCompanyUpgrade()
    {
        return _VERSIONED_API_URL + "/companies/" + Player.Instance.company + "/upgrades";
    }

    public static string UpdateCompanyUpgrade(string id)
    {
        return _VERSIONED_API_URL + "/companies/" + Player.Instance.company + "/upgrades/" + id ;
    }

    public static string GetOrAddCompanyChatMessage()
    {
        return _VERSIONED_API_URL + "/companies/" + Player.Instance.company + "/messages";
    }

    public static string GetNumberOfChatMessages()
    {
        return _VERSIONED_API_URL + "/companies/" + Player.Instance.company + "/messages/count";
    }
	
    public static string GetOrModifyCompany(string companyName)
    {
        return _VERSIONED_API_URL + "/companies/" + companyName;
    }

    public static string DissolveCompany(string nick)
    {
        // The company comes from the player, while the nick argument goes into the query string.
        return _VERSIONED_API_URL + "/companies/" + Player.Instance.company + "?nick=" + nick;
    }

    public static string GetOrSetCompanyPasswordHash(string companyName)
    {
        return _VERSIONED_API_URL + "/companies/" + companyName + "/password";
    }

    public static string GetOrSetPlayerData(string nick)
    {
        return _VERSIONED_API_URL + "/players/" + nick;
    }

    public static string GetRefund()
    {
        return _VERSIONED_API_URL + "/players/" + Player.Instance.nick + "/admin_overrides";
    }

    public static string GetPlayerRanking(string country_code, string nick)
    {
        return _VERSIONED_API_URL + "/player_ranking/" + country_code + "/" + nick;
    }

    public static string GetCompanyRanking(string country_code)
    {
        return _VERSIONED_API_URL + "/companies/ranking/" + country_code;
    }

    public static string GetFansBattleResults()
    {
        return _VERSIONED_API_URL + "/countries/war_of_fans";
    }

    public static string GetMiniGameResults(string nick, bool yesterday)
    {
        // bool.ToString() returns "True" or "False", so it is lowercased to "true" or "false" for
        // the query. The nick argument fills the company path segment.
        return _VERSIONED_API_URL + "/companies/" + nick + "/mini_game?yesterday=" + yesterday.ToString().ToLower();
    }

    public static string SetMiniGameResults(string nick)
    {
        return _VERSIONED_API_URL + "/companies/" + nick + "/mini_game";
    }

    public static string GetOrAddBankruptPlayer()
    {
        // The bankrupts path is keyed by the player's company, not by the nick.
        return _VERSIONED_API_URL + "/players/bankrupts/" + Player.Instance.company;
    }

    public static string JoinCompany(string companyName)
    {
        return _VERSIONED_API_URL + "/companies/" + companyName + "/join";
    }

    public static string LeaveCompany()
    {
        return _VERSIONED_API_URL + "/companies/" + Player.Instance.company + "/leave";
    }

    public static string KickPlayerOutOfCompany()
    {
        return _VERSIONED_API_URL + "/companies/" + Player.Instance.company + "/kick";
    }

    public static string GetAddOrDeleteVote()
    {
        // Votes live under "/voting/{company}", not under "/companies".
        return _VERSIONED_API_URL + "/voting/" + Player.Instance.company + "/votes";
    }
    public static string GetVotingResults()
    {
        return _VERSIONED_API_URL + "/voting/" + Player.Instance.company + "/results";
    }

    public static string AddErrorReport()
    {
        return _VERSIONED_API_URL + "/debug/error_reports";
    }

    /// <summary>
    /// This is the root used when SECURITY_API_URL is absent.
    /// </summary>
    public const string _BASE_API_URL ="https://api-prod.factory.example";
    public const string _STAGE_API_URL = "https://api-stage.factory.example";
    /// <summary>
    /// The version segment is appended after the root by _VERSIONED_API_URL.
    /// </summary>
    private const string _API_VERSION = "v1";
}
