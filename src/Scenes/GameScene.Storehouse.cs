// The Game scene's storehouse: the storehouse, the five raw materials (one per stand) and the forklift.
// The storehouse starts before the raw materials: its Start makes the table they add themselves to.
using UnityEngine;

public static partial class GameScene
{
	// The price of one unit of each raw material, as Car.GetTotalResourceCost counts them.
	private static readonly int[] rawMaterialPrices = { 200, 100, 300, 200, 200 };

	private static void BuildStorehouse()
	{
		GameObject area = Child("Storehouse area", world);
		Part("Scenes/Game/Storehouse", area);
		for (int i = 1; i <= rawMaterialPrices.Length; i++)
		{
			RawMaterial material = Child<RawMaterial>("Raw material " + i, area);
			material.number = i;
			material.price = rawMaterialPrices[i - 1];
		}

		Forklift forklift = Child<Forklift>("Forklift", area);
		forklift.transform.localPosition = new Vector3(-1f, 0f);
		forklift.boxcarriedByForklift = Child("Box carried by forklift", forklift.gameObject);
		forklift.boxcarriedByForklift.SetActive(false);
		forklift.leftBox = Child("Left box", area);
		forklift.leftBox.SetActive(false);
		forklift.routeEndStorehouseLevelLowerThan20 = Child("Route end (level lower than 20)", area);
		forklift.routeEndStorehouseLevelLowerThan20.transform.localPosition = new Vector3(1f, 0f);
		forklift.routeEndStorehouseLevelLowerThan40 = Child("Route end (level lower than 40)", area);
		forklift.routeEndStorehouseLevelLowerThan40.transform.localPosition = new Vector3(1.5f, 0f);
		forklift.routeEndStorehouseGreaterEqual40 = Child("Route end (level 40 and more)", area);
		forklift.routeEndStorehouseGreaterEqual40.transform.localPosition = new Vector3(2f, 0f);
		forklift.routeEnd = Child("Route end", area);
	}
}
