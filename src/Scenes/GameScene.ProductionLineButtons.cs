// The Game scene's production-line buttons, as the scene wired them: each stand's Create stand and Upgrade buttons
// open BuildOrUpgradeStandPanel for that stand, its Work button taps it and its Repair button repairs it; the
// storehouse's and the parking's Upgrade buttons open their UpgradeParkingOrStorehouse panels, which sit on the canvas.
using UnityEngine;
using UnityEngine.UI;

public static partial class GameScene
{
	private static void ConnectProductionLine()
	{
		BuildOrUpgradeStandPanel standPanel = Child<BuildOrUpgradeStandPanel>("Build or upgrade stand", canvas);
		foreach (Stand stand in Find(world, "Production line").GetComponentsInChildren<Stand>(true))
		{
			Stand s = stand;
			s.appearance.createStandButton.GetComponent<Button>().onClick.AddListener(() => standPanel.ShowBuildPanel(s));
			s.appearance.upgradeButton.GetComponent<Button>().onClick.AddListener(() => standPanel.ShowUpgradePanel(s));
			s.appearance.workButton.GetComponent<Button>().onClick.AddListener(s.TapByPlayer);
			s.appearance.repairButton.GetComponent<Button>().onClick.AddListener(s.Repair);
		}
		WireUpgrade("Storehouse area/Storehouse/Upgrade button", "Upgrade storehouse", UpgradeBuildingType.Storehouse);
		WireUpgrade("Parking area/Parking/Upgrade button", "Upgrade parking", UpgradeBuildingType.Parking);
	}

	private static void WireUpgrade(string button, string name, UpgradeBuildingType type)
	{
		UpgradeParkingOrStorehouse upgrade = Child<UpgradeParkingOrStorehouse>(name, canvas);
		Set(upgrade, "mUpgradeBuildingType", type);
		Find(world, button).GetComponent<Button>().onClick.AddListener(upgrade.ShowPanel);
	}
}
