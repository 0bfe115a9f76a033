/*
 * Keeps the player's name, car and worker lists and drives the top bar's money readout. AddMoney
 * and SpendMoney are coroutines that tween the displayed amount with DOTween, and the money and
 * name are saved to PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Newtonsoft.Json;
using DG.Tweening;
using Firebase.Analytics;

public partial class Player : Singleton<Player>
{
    [SerializeField]
    Text playerNameText;

    public AudioClip addResourceSound;

    Color32 playersNameColor = new Color32(107, 3, 31, 255);

    public List<string> cars;

    [HideInInspector]
    public List<Worker> workers;

    [HideInInspector]
    public string nick = Localization.LackOfNickName;

    public Material goldMaterial;

    public float GetPlayerBonusToMoney()
    {
        float prestigeBonus = Singleton<Prestige>.Instance.GetCurrentPrestigeBonus();

        // Prestige and earnings bonuses are added, then scaled by the combo multiplier, e.g. (0.5
        // + 0.2) * 2 = 1.4.
        return (prestigeBonus + Bonuses.Instance.GetBonusToEarnings()) * Singleton<Combo>.Instance.GetMultiplier();
    }

    #region Money

    public void SaveMoney(long money)
    {
        string moneyKey = "Money";

        // The long is kept as a string, since PlayerPrefs has no long setter.
        PlayerPrefs.SetString(moneyKey, money.ToString());
    }

    public static IEnumerator AddMoney(float howLong, long money, bool playSound = false)
    {
        // Shows zero at once so the count-up starts from 0.
        SetTextInObjects(0);

        DOTween.To(() => 0, (x)=> SetTextInObjects(x), money, howLong);

        // Waits for the tween's duration, so the sound plays after the count ends.
        yield return new WaitForSeconds(howLong);

        if (playSound)
        {
            Instance.AddMoneySound();
        }
    }

    static void SetTextInObjects(long amount)
    {
        Singleton<TopBar>.Instance.money.text = Sprites.moneySprite + " " + DisplayedAmount.GetDisplayedAmount(amount);
    }

    void AddMoneySound()
    {
        AudioSource.PlayClipAtPoint(addResourceSound, transform.position);
    }

    public static IEnumerator SpendMoney(float howLong, long money)
    {
        // Counts the display down from money to 0.
        DOTween.To(() => money, (x) => SetTextInObjects(x), 0, howLong);

        yield return new WaitForSeconds(howLong);
    }

    #endregion

    public void LoadPlayerName()
    {
        // GetString returns an empty string when the key is absent, which replaces the default
        // nick.
        string playerName = PlayerPrefs.GetString("nick");

        SetPlayerName(playerName);
    }

    public void SetPlayerName(string newName)
    {
        string nickWithProperPrefix = newName.Trim();

        nick = nickWithProperPrefix;
        playerNameText.text = nick;
        playerNameText.color = playersNameColor;
        // This is the same key that LoadPlayerName reads back.
        PlayerPrefs.SetString("nick", nick);
    }
}

