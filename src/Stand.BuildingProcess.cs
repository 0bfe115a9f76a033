/*
 * Coroutine that advances a stand's build timer in fixed ticks, completes the build when enough
 * time has passed and saves progress each tick.
 */
using UnityEngine;
using System.Collections;

public partial class Stand : MonoBehaviour
{
    IEnumerator BuildingProcessIE()
    {
        while (buildingInProgress)
        {
            // The tick added equals the wait below, so elapsed time stays in seconds.
            data.buildingTimePassed += Singleton<ProductionController>.Instance.upgradeAndBuildFrequency;
            if (buildingTimePassed >= finalBuildingTimeInSeconds)
                BuildingCompleted();

            // Saved every tick, so partial progress persists.
            Singleton<Player>.Instance.SaveStand(number, data);

            yield return new WaitForSeconds(Singleton<ProductionController>.Instance.upgradeAndBuildFrequency);
        }
    }
}
