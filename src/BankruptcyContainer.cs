/*
 * Serializable records of bankrupt players, three strings each, gathered in a list container.
 */
using System.Collections.Generic;

[System.Serializable]
public class BankruptPlayer
{
    public string nick;
    public string date;
    public string bankrupted_at;
}

[System.Serializable]
public class BankruptcyContainer
{
    public List<BankruptPlayer> bankrupt_players;
}
