/*
 * Shapes a player ranking response: a ladder of entries plus the current player's own entry. Only
 * the current player's entry also carries an integer rank.
 */
using System.Collections.Generic;

public class PlayerResultJSON
{
    public string nick;
    public string country_code;
    public ulong money_earned;
    public ulong fans;
}

public class CurrentPlayerResultJSON
{
    public string nick;
    public string country_code;
    public ulong money_earned;
    public ulong fans;
    public int rank;
}
public class PlayerRankingJSON {
    public List<PlayerResultJSON> ladder;
    public CurrentPlayerResultJSON current_player;
}
