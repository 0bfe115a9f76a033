// Scene 0: the splash screen, built as its scene file held it.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class SplashScene
{
	[SceneBuilder(0, "Splash")]
	public static void Build()
	{
		new GameObject("Splash").AddComponent<Splash>();
	}
}
