/*
 * Holds one subassembly's progress, payment and materials-cost state; OnMaterialsWereSubtracted
 * sets the flag and counts each call.
 */
using UnityEngine;

public class SubassemblyData
{
    public int id;
    public SubassemblyState state;
    public int upgradeLevel;
    public CarInformation carInformation;
    public int idealPoints;
    public int targetWaypoint;
    public bool skipRestOfStands;
    public bool wasPaid;
    public long priceOfMaterials;
    public bool materialsWereSubtracted;
    public int howManyTimesMaterialsWereSubtracted;

    public void OnMaterialsWereSubtracted()
    {
        materialsWereSubtracted = true;
        howManyTimesMaterialsWereSubtracted++;
    }

    public bool WasBuilt()
    {
        // Only exactly level 5 counts as built; any other level returns false.
        return upgradeLevel == 5;
    }

    public long GetPrice()
    {
        // Price is double the materials cost, e.g. 150 gives 300.
        return priceOfMaterials * 2;
    }
}
