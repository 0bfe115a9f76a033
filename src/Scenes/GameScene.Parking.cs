// The Game scene's parking: the routes (RoutesTracer names the waypoints: init, pass, entrance, waypoint00-23,
// exit, halfway_exit, away, the underground turns, and the parking spots parkingSpot01-34 and the underground one),
// the driver, the parking with its car prefab, the car seller, the merchant and the sheikh.
using System.Collections.Generic;
using UnityEngine;

public static partial class GameScene
{
	/// <summary>
	/// Number of numbered parking spots; it also offsets the sorting indices of the underground
	/// spot and the away waypoint.
	/// </summary>
	private const int parkingSpots = 34;

	/// <summary>
	/// Order matters: the waypoints must exist before the parking car prefab is pointed at
	/// driver.waypoints[0].
	/// </summary>
	private static void BuildParking()
	{
		GameObject area = Child("Parking area", world);
		Child<RoutesTracer>("RoutesTracer", area);
		ParkingDriver driver = Child<ParkingDriver>("ParkingDriver", area);

		GameObject container = Child("Waypoints", area);
		driver.waypoints = new List<Waypoint>();
		driver.parkingSpots = new List<Waypoint>();
		// Route waypoints get sortingIndex equal to their list position: init 0, pass 1, entrance
		// 2, waypoint00 3 through waypoint23 26, then 13 more, so ids.Count is 40.
		List<string> ids = new List<string> { "init", "pass", "entrance" };
		for (int i = 0; i <= 23; i++)
		{
			ids.Add("waypoint" + i.ToString().PadLeft(2, '0'));
		}
		ids.AddRange(new[] { "exit", "halfway_exit", "underground_turn_1", "underground_turn_2", "underground_turn_2_0", "underground_turn_2_1", "underground_turn_2_2", "underground_turn_3", "underground_turn_4", "underground_turn_5", "underground_turn_5_1", "underground_turn_6", "underground_turn_7" });
		foreach (string id in ids)
		{
			driver.waypoints.Add(Waypoint(id, container, driver.waypoints.Count));
		}
		// Spots get sortingIndex ids.Count + spot, so parkingSpot01 is 41 and parkingSpot34 is 74;
		// they go only into parkingSpots, not waypoints.
		for (int spot = 1; spot <= parkingSpots; spot++)
		{
			Waypoint waypoint = Waypoint("parkingSpot" + spot.ToString().PadLeft(2, '0'), container, ids.Count + spot);
			waypoint.isParkingSpot = true;
			waypoint.parkingSpotNumber = spot;
			driver.parkingSpots.Add(waypoint);
		}
		// The underground spot takes 75 and, unlike the numbered spots, is added to waypoints;
		// away takes 76 and joins neither list.
		driver.undergroundParkingSpot = Waypoint("underground", container, ids.Count + parkingSpots + 1);
		driver.undergroundParkingSpot.isParkingSpot = true;
		driver.undergroundParkingSpot.isUndergroundParkingSpot = true;
		driver.waypoints.Add(driver.undergroundParkingSpot);
		driver.awayWaypoint = Waypoint("away", container, ids.Count + parkingSpots + 2);

		Parking parking = Part("Scenes/Game/Parking", area).GetComponent<Parking>();
		parking.carPrefab = Resources.Load<GameObject>("Scenes/Game/Parking car");
		// Sets sourceWaypoint on the loaded prefab asset itself, so cars instantiated from it
		// start at init.
		parking.carPrefab.GetComponent<ParkingCar>().sourceWaypoint = driver.waypoints[0];

		Child<CarSeller>("CarSeller", area);
		Child<Merchant>("Merchant", area);
		Sheikh sheikh = Child<Sheikh>("Sheikh", area);
		GameObject path = Child("Sheikh path", area);
		// Three sheikh points one unit apart along x, one unit below the path object.
		sheikh.path = new Transform[3];
		for (int i = 0; i < sheikh.path.Length; i++)
		{
			sheikh.path[i] = Child("Point " + i, path).transform;
			sheikh.path[i].localPosition = new Vector3(i, -1f);
		}
	}

	/// <summary>
	/// Creates a named child waypoint and lays it out ten per row, 0.5 apart, using integer
	/// division for the row: index 41 gives (0.5, 2).
	/// </summary>
	private static Waypoint Waypoint(string id, GameObject container, int sortingIndex)
	{
		Waypoint waypoint = Child<Waypoint>(id, container);
		waypoint.id = id;
		waypoint.sortingIndex = sortingIndex;
		waypoint.transform.localPosition = new Vector3(sortingIndex % 10 * 0.5f, sortingIndex / 10 * 0.5f);
		return waypoint;
	}
}
