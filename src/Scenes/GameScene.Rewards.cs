// The Game scene's progress and rewards (achievements, tasks, daily login, bonuses, quick upgrades, piggy bank): their
// managers and panel objects are in BuildManagers and Scenes/Game/Canvas.view; here QuickUpgrades gets its serialized
// list of upgrades' icons (blank) and its crystal animation, and the buttons the scene wired get their calls: the quick-upgrades
// button opens QuickUpgradesPanel, the pulsing bonus-to-earnings button shows that bonus in the bonus shop.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class GameScene
{
	private static void BuildRewards()
	{
		QuickUpgrades quickUpgrades = UnityEngine.Object.FindObjectOfType<QuickUpgrades>();
		quickUpgrades.upgradeSprites = Enum.GetValues(typeof(QuickUpgradeType)).Cast<QuickUpgradeType>()
			.Select(type => new UpgradeSprite { upgrade = type }).ToList();
		Set(quickUpgrades, "_currencyAnimationImagePrefab", Resources.Load<CurrencyAnimationImage>("Scenes/Game/Currency animation image"));

		QuickUpgradesPanel quickUpgradesPanel = Find<QuickUpgradesPanel>("Quick upgrades");
		GameObject button = Child("Quick upgrades button", canvas);
		button.AddComponent<Image>();
		button.AddComponent<Button>().onClick.AddListener(() => quickUpgradesPanel.ShowPanel(true));

		BonusesPanel bonusesPanel = Find<BonusesPanel>("Bonuses");
		Wire("Bonus to earnings/Bonus to earnings button", () => bonusesPanel.FocusWindowOnBonus(Bonuses.bonusToEarnings));
	}
}
