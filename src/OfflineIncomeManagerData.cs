/*
 * Plain data holder pairing an unsigned notCollectedIncome total with
 * secondOfflineForNotCollectedIncome.
 */
using Assets.Scripts.Production_line;
using Assets.Scripts.Production_line.OfflineIncome;
using DG.Tweening;
using UnityEngine;

public class OfflineIncomeManagerData
{
    public ulong notCollectedIncome;
    public int secondOfflineForNotCollectedIncome;
}
