/*
 * Moves parking cars one waypoint at a time along routes to their parking spot or back out to the
 * away waypoint. MoveParkingCar asks RoutesTracer for the route in the car's current direction,
 * takes the waypoint after the car's source waypoint, and moves only if no other car holds or
 * targets it. After each move, MoveWaitingCars retries every car in priority order. When a
 * waypoint refuses arrivals, a coroutine retries waiting cars every 0.1 s until a minute after the
 * most recent refusal, coordinated through isActiveUntil and isWaitingCarsRunning.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ParkingDriver : Singleton<ParkingDriver>
{
    public Waypoint awayWaypoint;
    public Waypoint undergroundParkingSpot;
    public List<Waypoint> parkingSpots;
    public List<Waypoint> waypoints;

    public const double waitingTimeWhenNextCarCanArrive = 0.1;

    const float checkCarWaitNearFutureTime = 60.0f; //sec

    DateTime isActiveUntil;
    bool isWaitingCarsRunning;

    #region parkingSpot

    /// <summary>
    /// Numbers become two-digit ids, so 7 looks up "parkingSpot07". The underground number skips
    /// the lookup, and null comes back when no active spot matches.
    /// </summary>
    internal Waypoint GetParkingSpotByNumber(int ParkingSpotNumber)
    {
        if (ParkingSpotNumber == Parking.undergroundParkingSpotNumber)
            return undergroundParkingSpot;

        string parkingSpotName = "parkingSpot" + ParkingSpotNumber.ToString().PadLeft(2, '0');
        var parkingSpot = GetWaypointInList(parkingSpots, parkingSpotName);
        return parkingSpot;
    }
    #endregion parkingSpot

    #region waypoints

    /// <summary>
    /// If the waypoint is not on the route, FindIndex gives -1 and the route's first entry is
    /// returned. If it is the route's last entry, reading the next index throws.
    /// </summary>
    private Waypoint GetNextWaypoint(List<string> waypointIDList, Waypoint waypoint)
    {
        int waypointIndex = waypointIDList.FindIndex(x => x == waypoint.id);
        int nextWaypointIndex = waypointIndex + 1;
        return GetWaypointByID(waypointIDList[nextWaypointIndex]);

    }

    /// <summary>
    /// Each call pushes the deadline 60 s ahead, but a coroutine starts only when none is running,
    /// so repeated refusals extend a single retry loop.
    /// </summary>
    void TryToMoveWaitingCarsInNearFuture()
    {
        isActiveUntil = DateTime.UtcNow.AddSeconds(checkCarWaitNearFutureTime);
        if (!isWaitingCarsRunning)
        {
            StartCoroutine(TryToMoveWaitingCars());
        }
    }

    /// <summary>
    /// The flag is set before the first wait and cleared only after the deadline passes, which
    /// keeps later calls from starting a second loop.
    /// </summary>
    IEnumerator TryToMoveWaitingCars()
    {
        isWaitingCarsRunning = true;
        yield return new WaitForSeconds((float)waitingTimeWhenNextCarCanArrive);
        MoveWaitingCars();

        while (DateTime.UtcNow < isActiveUntil)
        {
            yield return new WaitForSeconds((float)waitingTimeWhenNextCarCanArrive);
            MoveWaitingCars();
        }
        isWaitingCarsRunning = false;

    }

    private bool CarCanMoveToWaypoint(ParkingCar parkingCar, Waypoint waypoint)
    {
        // Away and underground waypoints accept any number of cars, so they skip the occupancy
        // checks.
        if (waypoint.IsAwayWaypoint() || waypoint.GetParkingSpotNumber() == Parking.undergroundParkingSpotNumber)
            return true;

        if (!waypoint.CanCarArriveHere())
        {
            TryToMoveWaitingCarsInNearFuture();
            return false;
        }

        // Another car blocks this waypoint if it is heading there, or if it stands still with this
        // as its source.
        foreach (ParkingCar otherParkingCar in Singleton<Parking>.Instance.parkingCars)
        {
            if (otherParkingCar.id == parkingCar.id)
                continue;

            bool isOtherParkingCarMoving = otherParkingCar.state == ParkingCarState.Moving;

            bool carIsReadyOnWaypoint =
                (waypoint == otherParkingCar.sourceWaypoint) && (!isOtherParkingCarMoving);

            if (carIsReadyOnWaypoint || otherParkingCar.targetWaypoint == waypoint)
                return false;
        }

        return true;
    }

    private Waypoint GetNextWaypointToParkingSpot(Waypoint parkingSpotWaypoint, Waypoint waypoint, bool isMovingToParkingSpot)
    {
        List<string> waypointIDList = new List<string>();


        if (isMovingToParkingSpot)
        {
            waypointIDList = Singleton<RoutesTracer>.Instance.GetRouteFromInitToParkingSpot(parkingSpotWaypoint);
        }
        else
        {
            waypointIDList = Singleton<RoutesTracer>.Instance.GetRouteFromParkingSpotToAwayWaypoint(parkingSpotWaypoint);
        }

        var nextWaypoint = GetNextWaypoint(waypointIDList, waypoint);

        return nextWaypoint;
    }

    private Waypoint GetWaypointByID(string id)
    {

        // The "away" id skips the lists. Regular waypoints are searched before parking spots, so
        // the first list wins if an id appears in both.
        if (id == "away")
            return awayWaypoint;

        var waypoint = GetWaypointInList(waypoints, id);

        if (waypoint != null)
            return waypoint;

        waypoint = GetWaypointInList(parkingSpots, id);

        return waypoint;
    }

    Waypoint GetWaypointInList(List<Waypoint> waypointList, string id)
    {
        foreach (var waypoint in waypointList)
        {
            // Inactive waypoints are skipped, so a disabled spot behaves as missing.
            if (waypoint.gameObject.activeInHierarchy)
            {
                if (waypoint.id == id)
                {
                    return waypoint;
                }
            }
        }
        return null;
    }
    #endregion waypoints

    #region moving

    public void MoveParkingCar(ParkingCar parkingCar, bool moveWaitingCars = true)
    {
        if (!parkingCar.IsReadyToMove())
            return;

        var sourceWaypoint = parkingCar.sourceWaypoint;

        var isMovingToParkingSpot = !parkingCar.isMovingAway;

        var nextWaypoint = GetNextWaypointToParkingSpot(parkingCar.parkingSpot, sourceWaypoint, isMovingToParkingSpot);

        if (!CarCanMoveToWaypoint(parkingCar, nextWaypoint))
            return;

        parkingCar.SetNextWaypoint(nextWaypoint);
        parkingCar.Move();
        // Passing false moves only this car, without retrying the others.
        if (moveWaitingCars)
            MoveWaitingCars();
    }

    void MoveWaitingCars()
    {
        var allParkingCars = Singleton<Parking>.Instance.parkingCars;

        // Cars with higher MovingPriority go first. On ties, parked cars' spot numbers are
        // negated: moving cars at spots 3 and 5 go 5 then 3, parked ones 3 then 5.
        var priorityParkingCars =
            allParkingCars.OrderByDescending(x => x.MovingPriority())
                        .ThenByDescending(x => x.GetParkingSpotNumber() * (x.state == ParkingCarState.Parked ? -1 : 1));

        foreach (var parkingCar in priorityParkingCars)
        {
            MoveParkingCar(parkingCar);
        }
    }

    #endregion moving
}
