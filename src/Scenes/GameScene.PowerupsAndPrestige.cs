// The Game scene's parts for the powerups, the express line, the free crystals, the offers of new games, the
// offline income and the prestige: the objects the code finds (Invoker, the rain of money, the offers) and the
// buttons the scene wired to public methods, and the places where powerups appear.
using System.Collections.Generic;
using UnityEngine;

public static partial class GameScene
{
	private static void ConnectPowerupsAndPrestige()
	{
		Root<Invoker>("Invoker");
		Set(Object.FindObjectOfType<OfflineIncomeManager>(), "hiddenGameObjects", new List<GameObject>());
		GameObject rain = new GameObject("Rain of money canvas");
		rain.AddComponent<Canvas>();
		Child<RainOfMoneyAnimation>("Rain of money", rain);

		Wire("Express line/Express line button", Find<ExpressLinePanel>("Express line panel").ShowPanel);
		Wire("Free crystals box/Box", Find<FreeCrystalsBox>("Free crystals box").Collect);
		PowerupBonuses bonuses = Find<PowerupBonuses>("Powerup bonuses");
		Wire("Powerup bonuses/Panels/Kite panel", bonuses.ShowKiteInformationPanel);
		Wire("Powerup bonuses/Panels/Roe panel", bonuses.ShowRoeInformationPanel);
		Prestige prestige = Find<Prestige>("Prestige");
		Wire("Top bar/City container", () => prestige.ShowStatePanel(true));
		Wire("Top bar/New area is available", prestige.CloseNewAreaIsAvailableMessage);

		Place(Find(world, "Powerups/Gnome positions"), new Vector3(-3f, -2f), new Vector3(0f, -2.5f), new Vector3(3f, -2f));
		Place(Find(world, "Powerups/Kite positions"), new Vector3(-4f, 3f), new Vector3(0f, 4f), new Vector3(4f, 3f));
		Place(Find(world, "Powerups/Roe positions"), new Vector3(-5f, -3f), new Vector3(-2f, -4f), new Vector3(5f, -3f));

		GameObject offers = Part("Scenes/Game/Our new games offer", canvas);
		foreach (NewGameOffer offer in offers.GetComponentsInChildren<NewGameOffer>(true))
		{
			Wire("Our new games offer/" + offer.name, offer.ClickOnOffer);
		}
	}

	// The places where gnomes, kites and roes appear: on the ground, in the sky and at the edge of the factory.
	private static void Place(GameObject container, params Vector3[] positions)
	{
		for (int i = 0; i < positions.Length; i++)
		{
			container.transform.GetChild(i).localPosition = positions[i];
		}
	}
}
