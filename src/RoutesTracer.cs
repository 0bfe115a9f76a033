/*
 * Builds ordered lists of waypoint names for a vehicle's path from the start point into a parking
 * spot, and from that spot out to the away point. Underground spots get fixed lists. Numbered
 * spots get fixed names plus a run of numbered waypoints that ends at the value
 * GetPreParkingSpotWaypoint returns. Numbered routes are memoised per spot number in dictionaries
 * that Start creates, so Start must run first.
 */
using System.Collections.Generic; 


public class RoutesTracer : Singleton<RoutesTracer>
{
    /// <summary>
    /// Both caches are keyed by spot number alone, and callers receive the stored list itself.
    /// </summary>
    Dictionary<int, List<string>> _awayCached, _awayNumberCached;

    #region WWW copy
#pragma warning disable 0414, 0435         
    public List<string> GetRouteFromInitToParkingSpot(Waypoint waypoint) {
	// Underground spots bypass the cache and get a new list on each call.
	if (waypoint.isUndergroundParkingSpot)
		return new List<string>(){
"init",
"underground_turn_1",
"underground_turn_2",
"underground_turn_2_0","underground_turn_2_1","underground_turn_2_2","underground_turn_3","underground"
};
        var parkingSpotNumber = waypoint.GetParkingSpotNumber();
        _awayCached.TryGetValue(parkingSpotNumber, out var route);
        if (route != null)
            return route;

        route = new List<string>(){
"init"
    };

        if (waypoint.id == "underground")
            route.Add("underground_turn_1");
        route.AddRange(new List<string>(){
"pass",
"entrance",
"waypoint00"
});

        // Spots up to 18 (10 + 8) pass waypoint19 and waypoint20 and count from waypoint01; higher
        // spots start at waypoint11.
        bool first10Parking = parkingSpotNumber <= _firstPartOfCaps + _exceptionParkingSpots;

        if (first10Parking) {
            route.AddRange(new List<string>(){
"waypoint19",
"waypoint20"
});
        }

        int waypointFrom = first10Parking ? 1 : 1 + _firstPartOfCaps;
        int waypointTo = GetPreParkingSpotWaypoint(parkingSpotNumber);
        // Spot 12 adds waypoint01 to waypoint03, then parkingSpot12; spot 20 adds waypoint11 and
        // waypoint12, then parkingSpot20.
        for (int i = waypointFrom; i <= waypointTo; i++) {
            // PadLeft makes names like waypoint05; numbers from 100 up keep three digits.
            route.Add("waypoint" + i.ToString().PadLeft(2, '0'));
		}
        route.Add("parkingSpot" + parkingSpotNumber.ToString().PadLeft(2, '0'));
        _awayCached.Add(parkingSpotNumber, route);
        return route;
    }
        public List<string> GetRouteFromParkingSpotToAwayWaypoint(Waypoint waypoint) {
	if (waypoint.isUndergroundParkingSpot)
        {
            return new List<string>() { "underground",
                "underground_turn_3",
                "underground_turn_4",
                "underground_turn_5",
                "underground_turn_5_1",
                "underground_turn_6",
                "underground_turn_7",
                "away" };
        }
        
        var parkingSpotNumber = waypoint.GetParkingSpotNumber();
        _awayNumberCached.TryGetValue(parkingSpotNumber, out var route);
        if (route != null)
            return route;

        route = new List<string>() { "init" };

        if (waypoint.id == "underground")
            route.Add("underground_turn_1");
        route.AddRange(new List<string>() { "parkingSpot" + parkingSpotNumber.ToString().PadLeft(2, '0') });

        bool first10Parking = parkingSpotNumber <= _firstPartOfCaps + _exceptionParkingSpots;

        // Spot 12 adds waypoint03 to waypoint10, then waypoint21 and waypoint22; spot 20 adds
        // waypoint12 to waypoint18.
        int waypointFrom = GetPreParkingSpotWaypoint(parkingSpotNumber);
        int waypointTo = first10Parking ? _firstPartOfCaps : _firstPartOfCaps + _exceptionParkingSpots;
        for (int i = waypointFrom; i <= waypointTo; i++) {
            route.Add("waypoint" + i.ToString().PadLeft(2, '0'));
        }

        if (first10Parking) {
            route.AddRange(new List<string>() { "waypoint21", "waypoint22" });
        }

        route.AddRange(new List<string>() { "waypoint23", "exit", "halfway_exit", "away" });

        _awayNumberCached.Add(parkingSpotNumber, route);
        return route;
    }
    #endregion

    /// <summary>
    /// The route methods read these dictionaries without null checks.
    /// </summary>
    private void Start()
    {
        _awayCached = new Dictionary<int, List<string>>();
        _awayNumberCached = new Dictionary<int, List<string>>();
    }

    #region WWW gen
    private int _firstPartOfCaps = 10;
    private int _exceptionParkingSpots = 8;

    /// <summary>
    /// Spots up to 10 map to themselves; 11 to 18 subtract 9 (12 gives 3); 19 to 26 subtract 8 (20
    /// gives 12); above 26 subtract 16 (30 gives 14).
    /// </summary>
    private int GetPreParkingSpotWaypoint(int parkingSpotNumber)
    {
        bool first10Parking = parkingSpotNumber <= _firstPartOfCaps + _exceptionParkingSpots;
        if (first10Parking)
        {
            return parkingSpotNumber - (parkingSpotNumber > _firstPartOfCaps ? _firstPartOfCaps - 1 : 0);
        }
        
        return parkingSpotNumber - (parkingSpotNumber > _firstPartOfCaps + _exceptionParkingSpots * 2 ? _exceptionParkingSpots * 2 : _exceptionParkingSpots);
    }
#pragma warning restore 0414, 0435
    #endregion
}
