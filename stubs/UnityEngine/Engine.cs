// Stand-in for Unity's engine services: Time, Debug, Application, PlayerPrefs (kept in one file), Screen, Input,
// yield instructions, and the plain components (Camera, Canvas, Animator, AudioSource, SpriteRenderer …) as state holders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }

		public static float deltaTime { get; internal set; }

		public static float unscaledTime { get; internal set; }

		public static float unscaledDeltaTime { get; internal set; }

		/// <summary>
		/// Here this is just deltaTime; Unity smooths it over recent frames.
		/// </summary>
		public static float smoothDeltaTime => deltaTime;

		public static float timeScale { get; set; } = 1f;

		public static float maximumDeltaTime { get; set; } = 1f / 3f;

		public static int frameCount { get; internal set; }

		public static float realtimeSinceStartup => (float)PlayerLoop.realtime;
	}

	public enum LogType
	{
		Error,
		Assert,
		Warning,
		Log,
		Exception
	}

	public static class Debug
	{
		/// <summary>
		/// Log, LogWarning and LogError only print to the console and do not raise
		/// Application.logMessageReceived, which in Unity they do; here only LogException reaches
		/// it.
		/// </summary>
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}

		public static void LogException(Exception exception)
		{
			Console.WriteLine("Exception: " + exception);
			Application.ReportLog(exception.Message, exception.StackTrace, LogType.Exception);
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		// The game's data folder is a setting: SECURITY_DATA_DIR, or a folder in the user's local application data.
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("SECURITY_DATA_DIR");
				if (string.IsNullOrEmpty(path))
				{
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Security");
				}
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

		public static string dataPath => AppContext.BaseDirectory;

		/// <summary>
		/// These are fixed answers whatever machine runs the game; Unity reports the real platform
		/// and language.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;

		public static bool isEditor => false;

		public static bool isPlaying => true;

		public static string version => "1.0";

		public static SystemLanguage systemLanguage => SystemLanguage.English;

		public static int targetFrameRate { get; set; }

		// No internet is a setting too: SECURITY_OFFLINE=1; the typed commands offline and online switch it.
		public static NetworkReachability internetReachability => Environment.GetEnvironmentVariable("SECURITY_OFFLINE") == "1" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;

		public static void OpenURL(string url)
		{
			Debug.Log("Open URL: " + url);
		}

		public static void Quit()
		{
			PlayerLoop.Quit();
		}

		internal static void ReportLog(string condition, string stackTrace, LogType type)
		{
			logMessageReceived?.Invoke(condition, stackTrace, type);
		}
	}

	// PlayerPrefs kept in one JSON file; its path is a setting: SECURITY_PLAYERPREFS, or playerprefs.json in the data folder.
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> values;

		private static string FilePath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("SECURITY_PLAYERPREFS");
				return string.IsNullOrEmpty(path) ? Path.Combine(Application.persistentDataPath, "playerprefs.json") : path;
			}
		}

		private static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath)) : new Dictionary<string, object>();
				}
				return values;
			}
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			Values.Remove(key);
		}

		public static void DeleteAll()
		{
			Values.Clear();
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = (long)value;
		}

		public static void SetFloat(string key, float value)
		{
			Values[key] = (double)value;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out object v) && v is long l ? (int)l : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return Values.TryGetValue(key, out object v) && v is double d ? (float)d : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		}

		public static void Save()
		{
			if (values != null)
			{
				File.WriteAllText(FilePath, JsonConvert.SerializeObject(values));
			}
		}

		// Forgets what was read, so that the file is read again (a restart of the game).
		internal static void Reload()
		{
			values = null;
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1920;

		public static int height { get; set; } = 1080;

		public static int sleepTimeout { get; set; }

		public static float dpi => 420f;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;

		public const int SystemSetting = -2;
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; }
	}

	public static class SystemInfo
	{
		public static string deviceModel => Environment.MachineName;

		public static string operatingSystem => Environment.OSVersion.ToString();

		public static string deviceUniqueIdentifier => Environment.MachineName;
	}

	public static class ScreenCapture
	{
		public static void CaptureScreenshot(string filename)
		{
			// Writes an empty file at once; Unity writes a PNG of the rendered screen.
			File.WriteAllBytes(Path.IsPathRooted(filename) ? filename : Path.Combine(Application.persistentDataPath, filename), new byte[0]);
		}
	}

	public enum KeyCode
	{
		None,
		Escape = 27,
		UpArrow = 273,
		DownArrow,
		RightArrow,
		LeftArrow
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId { get; set; }

		public Vector2 position { get; set; }

		public Vector2 deltaPosition { get; set; }

		public TouchPhase phase { get; set; }
	}

	// Input: no keyboard or touch screen here; the typed commands drag and key feed touches and keys for a few frames.
	public static class Input
	{
		internal static Touch[] currentTouches = new Touch[0];

		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static Touch[] touches => currentTouches;

		public static int touchCount => currentTouches.Length;

		public static bool anyKey => keys.Count > 0 || currentTouches.Length > 0;

		public static Vector3 mousePosition { get; internal set; }

		public static Touch GetTouch(int index)
		{
			return currentTouches[index];
		}

		public static bool GetKey(KeyCode key)
		{
			return keys.Contains(key);
		}

		/// <summary>
		/// True on every frame the key is held, the same as GetKey; in Unity GetKeyDown is true
		/// only on the frame the key went down.
		/// </summary>
		public static bool GetKeyDown(KeyCode key)
		{
			return keys.Contains(key);
		}

		/// <summary>
		/// Always false here, since there is no mouse; Unity reports the button's state.
		/// </summary>
		public static bool GetMouseButton(int button)
		{
			return false;
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone => true;

		public float progress => 1f;

		public bool allowSceneActivation { get; set; } = true;
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current => null;

		public bool MoveNext()
		{
			return keepWaiting;
		}

		public virtual void Reset()
		{
		}
	}

	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		private readonly double until;

		public WaitForSecondsRealtime(float time)
		{
			until = PlayerLoop.realtime + time;
		}

		public override bool keepWaiting => PlayerLoop.realtime < until;
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		private readonly Func<bool> predicate;

		public WaitUntil(Func<bool> predicate)
		{
			this.predicate = predicate;
		}

		public override bool keepWaiting => !predicate();
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		private readonly Func<bool> predicate;

		public WaitWhile(Func<bool> predicate)
		{
			this.predicate = predicate;
		}

		public override bool keepWaiting => predicate();
	}

	public enum AudioType
	{
		UNKNOWN = 0,
		MPEG = 13,
		OGGVORBIS = 14,
		WAV = 20
	}

	// WWW reads local files (the sounds Sounds.cs loads); there is no other network here.
	public class WWW : CustomYieldInstruction, IDisposable
	{
		public string url { get; }

		public WWW(string url)
		{
			this.url = url;
		}

		public override bool keepWaiting => false;

		public string error => null;

		public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType)
		{
			// Makes an empty clip named after the file without reading it; Unity loads the audio
			// data.
			return new AudioClip { name = Path.GetFileNameWithoutExtension(url) };
		}

		public static string EscapeURL(string s, Encoding e)
		{
			return Uri.EscapeDataString(s);
		}

		public static string EscapeURL(string s)
		{
			return Uri.EscapeDataString(s);
		}

		public void Dispose()
		{
		}
	}

	// Ping answers at once for this machine: the game only asks whether a ping came back.
	public sealed class Ping
	{
		public Ping(string address)
		{
			ip = address;
		}

		public string ip { get; }

		public bool isDone => Application.internetReachability != NetworkReachability.NotReachable;

		public int time => isDone ? 1 : -1;
	}

	public static class JsonUtility
	{
		public static T FromJson<T>(string json)
		{
			return JsonConvert.DeserializeObject<T>(json);
		}

		public static string ToJson(object obj)
		{
			return JsonConvert.SerializeObject(obj);
		}
	}

	public class TextAsset : Object
	{
		internal byte[] data = new byte[0];

		public TextAsset()
		{
		}

		public TextAsset(string text)
		{
			data = Encoding.UTF8.GetBytes(text);
		}

		public string text => Encoding.UTF8.GetString(data);

		public byte[] bytes => data;
	}

	public class Font : Object
	{
	}

	public class Material : Object
	{
	}

	public class AudioClip : Object
	{
		public float length => 0f;
	}

	public class Texture : Object
	{
		public int width { get; protected set; }

		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		private byte[] data = new byte[0];

		private Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public Color[] GetPixels()
		{
			return (Color[])pixels.Clone();
		}

		public void SetPixels(Color[] colors)
		{
			pixels = (Color[])colors.Clone();
		}

		public bool Resize(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
			return true;
		}

		public void Apply()
		{
		}

		public bool LoadImage(byte[] data)
		{
			this.data = data;
			return true;
		}

		/// <summary>
		/// Gives back the bytes last passed to LoadImage, not an encoding of the pixels as Unity
		/// does; LoadImage here also leaves width and height unchanged.
		/// </summary>
		public byte[] EncodeToPNG()
		{
			return data;
		}
	}

	public class Sprite : Object
	{
		public Rect rect => new Rect(0f, 0f, 100f, 100f);

		public Bounds bounds => new Bounds(Vector3.zero, new Vector3(1f, 1f, 0f));

		public Texture2D texture => new Texture2D(100, 100);
	}

	public enum RenderMode
	{
		ScreenSpaceOverlay,
		ScreenSpaceCamera,
		WorldSpace
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public bool orthographic = true;

		public float fieldOfView = 60f;

		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>())
				{
					if (c.gameObject.tag == "MainCamera")
					{
						return c;
					}
				}
				// Falls back to any camera when none is tagged MainCamera; Unity answers null
				// then.
				return FindObjectOfType<Camera>();
			}
		}

		// Orthographic, centred on the camera: world units per pixel = 2 * orthographicSize / Screen.height.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			// Every camera is treated as orthographic and unrotated, even with orthographic false,
			// where Unity would use perspective. Example: with a 1920x1080 screen and size 5, unit
			// = 10/1080, so pixel (960, 540) maps to the camera's own x and y.
			float unit = 2f * orthographicSize / Screen.height;
			Vector3 p = transform.position;
			return new Vector3(p.x + (position.x - Screen.width / 2f) * unit, p.y + (position.y - Screen.height / 2f) * unit, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			float unit = 2f * orthographicSize / Screen.height;
			Vector3 p = transform.position;
			return new Vector3((position.x - p.x) / unit + Screen.width / 2f, (position.y - p.y) / unit + Screen.height / 2f, position.z);
		}
	}

	public class Canvas : Behaviour
	{
		public RenderMode renderMode;

		public int sortingOrder;

		public Camera worldCamera;

		public bool overrideSorting;
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;

		public bool interactable = true;

		public bool blocksRaycasts = true;
	}

	// Animator keeps its parameters only.
	public class Animator : Behaviour
	{
		internal readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		private static readonly Dictionary<int, string> names = new Dictionary<int, string>();

		public float speed = 1f;

		public static int StringToHash(string name)
		{
			// string.GetHashCode can differ between runs on .NET Core, so these ids stay the same
			// only within one run, unlike Unity's fixed hashes.
			int hash = name.GetHashCode();
			names[hash] = name;
			return hash;
		}

		private static string Name(int id)
		{
			return names.TryGetValue(id, out string name) ? name : id.ToString();
		}

		public void SetBool(string name, bool value)
		{
			parameters[name] = value;
		}

		public void SetBool(int id, bool value)
		{
			SetBool(Name(id), value);
		}

		public bool GetBool(string name)
		{
			return parameters.TryGetValue(name, out object v) && v is bool b && b;
		}

		public void SetInteger(string name, int value)
		{
			parameters[name] = value;
		}

		public void SetFloat(string name, float value)
		{
			parameters[name] = value;
		}

		public void SetTrigger(string name)
		{
			parameters[name] = true;
		}

		public void SetTrigger(int id)
		{
			SetTrigger(Name(id));
		}

		public void ResetTrigger(string name)
		{
			parameters.Remove(name);
		}

		public void Play(string stateName)
		{
			parameters["state"] = stateName;
		}
	}

	public class AudioBehaviour : Behaviour
	{
	}

	// AudioSource plays nothing; it keeps its clip and whether it plays.
	public class AudioSource : AudioBehaviour
	{
		public AudioClip clip;

		public bool loop;

		public float volume = 1f;

		public bool mute;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = clip != null;
		}

		public void PlayOneShot(AudioClip clip)
		{
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void Pause()
		{
			isPlaying = false;
		}

		public void UnPause()
		{
			isPlaying = clip != null;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;

		public int sortingOrder;

		public string sortingLayerName = "Default";
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;

		public bool flipX;

		public bool flipY;

		public Color color = Color.white;
	}

	public class ParticleSystemRenderer : Renderer
	{
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;

		public float angularVelocity;

		public void AddForceAtPosition(Vector2 force, Vector2 position)
		{
			// Adds the force straight to velocity, with no mass, time step or torque; Unity turns
			// it into acceleration and spin.
			velocity += force;
		}
	}

	public class Collider2D : Behaviour
	{
	}

	public class BoxCollider2D : Collider2D
	{
	}
}
