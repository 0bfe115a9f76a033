// Stand-in for UnityEngine.SceneManagement: a scene is built by the project's own builder (a static method marked [SceneBuilder]).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	public struct Scene
	{
		public string name { get; internal set; }

		public int buildIndex { get; internal set; }

		public bool IsValid()
		{
			return name != null;
		}
	}

	// Marks a static method that builds a scene, as Unity's scene file and build settings would.
	[AttributeUsage(AttributeTargets.Method)]
	public class SceneBuilderAttribute : Attribute
	{
		public int buildIndex { get; }

		public string name { get; }

		public SceneBuilderAttribute(int buildIndex, string name)
		{
			this.buildIndex = buildIndex;
			this.name = name;
		}
	}

	public static class SceneManager
	{
		private static Scene active;

		private static (SceneBuilderAttribute scene, MethodInfo build)? pending;

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		private static IEnumerable<(SceneBuilderAttribute scene, MethodInfo build)> Builders()
		{
			return typeof(SceneManager).Assembly.GetTypes()
				.SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				.Select(m => (scene: m.GetCustomAttribute<SceneBuilderAttribute>(), build: m))
				.Where(b => b.scene != null);
		}

		public static Scene GetActiveScene()
		{
			return active;
		}

		public static void LoadScene(string sceneName)
		{
			Request(Builders().Where(b => b.scene.name == sceneName), sceneName);
		}

		public static void LoadScene(int sceneBuildIndex)
		{
			Request(Builders().Where(b => b.scene.buildIndex == sceneBuildIndex), "#" + sceneBuildIndex);
		}

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			LoadScene(sceneBuildIndex);
			return new AsyncOperation();
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			LoadScene(sceneName);
			return new AsyncOperation();
		}

		private static void Request(IEnumerable<(SceneBuilderAttribute scene, MethodInfo build)> found, string what)
		{
			if (!found.Any())
			{
				Debug.LogError("Scene '" + what + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pending = found.First();
			// Unlike Unity, which always loads on the next frame, a request made while no scene is
			// active is built at once; later requests wait in pending until LoadPending runs.
			if (active.name == null)
			{
				LoadPending();
			}
		}

		// Unity loads a scene at the start of the next frame: the old scene's objects go, the builder makes the new ones.
		internal static void LoadPending()
		{
			if (pending == null)
			{
				return;
			}
			var (scene, build) = pending.Value;
			pending = null;
			foreach (GameObject root in GameObject.roots.ToArray())
			{
				if (!root.dontDestroyOnLoad)
				{
					root.DestroyTree();
				}
			}
			active = new Scene { name = scene.name, buildIndex = scene.buildIndex };
			PlayerLoop.BeginDefer();
			try
			{
				build.Invoke(null, null);
			}
			finally
			{
				PlayerLoop.EndDefer();
			}
			sceneLoaded?.Invoke(active, LoadSceneMode.Single);
		}
	}
}
