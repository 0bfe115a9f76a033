/*
 * Saved bankruptcy state: stored bankrupt players and whether the bankruptcy panel already
 * appeared.
 */
using System.Collections.Generic;

[System.Serializable]
public class BankruptcyData
{
    public List<BankruptPlayer> savedBankruptPlayers = new List<BankruptPlayer>();
    public bool panelWasShown;
}
