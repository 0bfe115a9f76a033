/*
 * A scene waypoint that may be a parking spot; it reports its spot number and whether enough time
 * has passed since a car was last here.
 */
using System;
using UnityEngine;

public class Waypoint : MonoBehaviour
{
    public string id;
    public bool isParkingSpot;
    public bool isUndergroundParkingSpot;
    public int parkingSpotNumber;
    public int sortingIndex;
    public DateTime lastDateTimeCarWasHere;

    public int GetParkingSpotNumber()
    {
        // Non-parking waypoints return -1 as their spot number.
        if (!isParkingSpot)
            return -1;
        if (isUndergroundParkingSpot)
            return Parking.undergroundParkingSpotNumber;

        return parkingSpotNumber;
    }

    /// <summary>
    /// True once more than 0.1 seconds have passed between lastDateTimeCarWasHere and
    /// DateTime.UtcNow.
    /// </summary>
    public bool CanCarArriveHere() =>
        (DateTime.UtcNow - lastDateTimeCarWasHere).TotalSeconds > 0.1;

    public bool IsAwayWaypoint() => id == "away";
}
