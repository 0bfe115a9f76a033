/// <summary>
/// Carries a player's profile: identity, company, rank, currency and fan counts, cheater flag.
/// </summary>
public class PlayerJSON {
    public string nick;
    public string country_code;
    public string company_name;
    public string rank;
    public int money;
    public int money_earned;
    public int fans;
    public int prestige;
    public int crystals;
    public bool is_cheater;
}
