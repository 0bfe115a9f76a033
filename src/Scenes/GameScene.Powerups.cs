// The Game scene's powerups (their values are in Scenes/Game/Powerups.view).
using UnityEngine;

public static partial class GameScene
{
	private static void BuildPowerups()
	{
		Part("Scenes/Game/Powerups", world);
	}
}
