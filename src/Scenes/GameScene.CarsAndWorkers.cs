// The Game scene's cars, sales and workers: the human resources manager (its panels' objects are in
// Scenes/Game/Canvas.view), and the destinations the earned money and crystals fly to (EarningsAnimatorManager's
// serialized list: one entry per currency it animates, flying to the currency's counter on the top bar).
using System.Collections.Generic;
using UnityEngine;

public static partial class GameScene
{
	private static void BuildCarsAndWorkers()
	{
		Root<HumanResources>("HumanResources");
		Set(Find<EarningsAnimatorManager>("Earnings animator manager"), "_currencyAnimDataList", new List<CurrencyAnimData>
		{
			new CurrencyAnimData { typeOfAnimation = CurrencyAnimType.Money, animationDestination = Find(canvas, "Top bar/Money container").transform },
			new CurrencyAnimData { typeOfAnimation = CurrencyAnimType.Crystals, animationDestination = Find(canvas, "Top bar/Crystals container").transform }
		});
	}
}
