/*
 * Holds the upgrade list and the collected counters; Init stores the crystal count and sets
 * isInited.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class QuickUpgradesData
{
    public List<QuickUpgradeData> upgrades = new List<QuickUpgradeData>();

    public int collectedReward;

    public int collectedCrystals;

    public bool isInited;

    public void Init(int collectedCrystals)
    {
        this.collectedCrystals = collectedCrystals;
        isInited = true;
    }
}
