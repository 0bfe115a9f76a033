// The Game scene's production line: the car catalogue (Production), the controller, the five stands (values from
// Scenes/Game/Stands.json), the waypoints a car in production follows (0 storehouse, 1 stand 1, 2 turn, 3-5 stands
// 2-4, 6 turn, 7 stand 5, 8 quality control, 9 departure to the parking), the subassemblies, quality control, the
// era's turns and roads, the scientists, the maintenance person and the rails.
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public static partial class GameScene
{
	private class StandValues
	{
		public int number;
		public string standName;
		public string description;
		public float buildingTimeInSeconds;
		public int buildingPrice;
		public int durabilityMinAddedAfterUpgrade;
		public int clicksToRepair;
		public int accuracyAddedAfterUpgrade;
		public string animationName;
	}

	// Production starts after the raw materials: it prices each car from them.
	private static void BuildProduction()
	{
		Child<Production>("Production", world);
	}

	private static void BuildProductionLine()
	{
		GameObject line = Child("Production line", world);
		GameObject rails = Child("Rails", line);
		rails.AddComponent<SpriteRenderer>();

		List<Transform> waypoints = new List<Transform>();
		GameObject waypointsContainer = Child("Waypoints", line);
		for (int i = 0; i < 10; i++)
		{
			GameObject waypoint = Child("Waypoint " + i, waypointsContainer);
			waypoint.transform.localPosition = new Vector3(-6f + 1.5f * i, 0f);
			waypoints.Add(waypoint.transform);
		}

		ProductionController controller = Child<ProductionController>("ProductionController", line);
		controller.qualityControl = Child("Quality control", line);
		controller.qualityControl.AddComponent<QualityControlStand>();
		foreach (string part in new[] { "Graphics", "Lamp" })
		{
			Child(part, controller.qualityControl).SetActive(false);
		}

		StandValues[] stands = JsonConvert.DeserializeObject<StandValues[]>(Resources.Load<TextAsset>("Scenes/Game/Stands").text);
		int[] standWaypoints = { 1, 3, 4, 5, 7 };
		foreach (StandValues values in stands)
		{
			GameObject standObject = Part("Scenes/Game/Stand", line);
			standObject.name = "Stand " + values.number;
			standObject.transform.position = waypoints[standWaypoints[values.number - 1]].position;
			Stand stand = standObject.GetComponent<Stand>();
			stand.number = values.number;
			stand.standName = values.standName;
			stand.description = values.description;
			stand.buildingTimeInSeconds = values.buildingTimeInSeconds;
			stand.buildingPrice = values.buildingPrice;
			stand.durabilityMinAddedAfterUpgrade = values.durabilityMinAddedAfterUpgrade;
			stand.clicksToRepair = values.clicksToRepair;
			stand.accuracyAddedAfterUpgrade = values.accuracyAddedAfterUpgrade;
			standObject.GetComponent<StandAppearance>().workerAnimation.animationName = values.animationName;
		}

		Subassemblies subassemblies = Child<Subassemblies>("Subassemblies", line);
		subassemblies.subassembliesContainer = subassemblies.transform;
		subassemblies.subassemblyPrefab = Resources.Load<GameObject>("Scenes/Game/Subassembly");
		subassemblies.subassemblyPrefab.transform.position = waypoints[0].position;
		Subassembly template = subassemblies.subassemblyPrefab.GetComponent<Subassembly>();
		template.waypoints = waypoints;
		template.spritesFullCarUpgrade = new List<Sprite>(new Sprite[waypoints.Count - 2]);
		template.flipXFullCarUpgrade = new List<bool>(new bool[waypoints.Count - 2]);
		template.spritesWhenStandWasSkipped = new List<Sprite>(new Sprite[waypoints.Count - 2]);

		Era era = Child<Era>("Era", line);
		Set(era, "upperTurn", Child<SpriteRenderer>("Upper turn", line));
		Set(era, "lowerTurn", Child<SpriteRenderer>("Lower turn", line));
		Set(era, "storehouseRoad", Child<SpriteRenderer>("Road to storehouse", line));
		Set(era, "departureRoad", Child<SpriteRenderer>("Road of departure", line));

		BuildScientists(line);
		BuildMaintenancePerson(line);
		Child("Tutorial animations", world);
	}

	// The scientists' room: one figure per scientist who can be hired, one picture per car they can develop.
	private static void BuildScientists(GameObject line)
	{
		GameObject room = Child("Scientists", line);
		List<GameObject> scientists = new List<GameObject>();
		for (int i = 1; i <= 10; i++)
		{
			scientists.Add(Child("Scientist " + i, room));
		}
		List<GameObject> cars = new List<GameObject>();
		for (int i = 1; i <= 15; i++)
		{
			GameObject car = Child("Developed car " + i, room);
			car.AddComponent<SpriteRenderer>();
			car.SetActive(false);
			cars.Add(car);
		}
		GameObject progress = Child("Progress", room);
		CanvasGroup pointsAddingAnimation = Child<CanvasGroup>("Points added", room);
		Scientists component = room.AddComponent<Scientists>();
		Set(component, "cars", scientists);
		Set(component, "developedCar", cars);
		Set(component, "progress", progress.AddComponent<Slider>());
		Set(component, "points", Child<TMPro.TextMeshProUGUI>("Points", progress));
		Set(component, "scientist", Child<Animator>("Scientist animation", room));
		Set(component, "pointsAddingAnimation", pointsAddingAnimation);
		Set(component, "pointsAdded", pointsAddingAnimation.gameObject.AddComponent<TMPro.TextMeshProUGUI>());
	}

	// The maintenance person walks his office loop and the paths between the office and the stands.
	private static void BuildMaintenancePerson(GameObject line)
	{
		MaintenancePerson person = Child<MaintenancePerson>("Maintenance person", line);
		GameObject office = Child("Office path", line);
		person.officePath = new List<GameObject>();
		for (int i = 0; i < 4; i++)
		{
			GameObject point = Child("Point " + i, office);
			point.transform.localPosition = new Vector3(i % 2, i / 2);
			person.officePath.Add(point);
		}
		GameObject paths = Child("Paths", line);
		person.pathContainers = new List<GameObject>();
		List<string> places = new List<string> { "Office", "Stand 1", "Stand 2", "Stand 3", "Stand 4", "Stand 5" };
		for (int from = 0; from < places.Count; from++)
		{
			for (int to = from + 1; to < places.Count; to++)
			{
				GameObject path = Child(places[from] + " - " + places[to], paths);
				Child("Start", path).transform.localPosition = new Vector3(from, 0f);
				Child("End", path).transform.localPosition = new Vector3(to, 0f);
				person.pathContainers.Add(path);
			}
		}
	}
}
