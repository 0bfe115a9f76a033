// Stand-in for Unity's player loop: the messages in Unity's order, coroutines, Invoke, the frame clock,
// and the program's Main, which loads scene 0 and reads the typed commands between frames.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;

		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();

		internal float resumeAt;

		internal Coroutine waitingFor;

		internal bool endOfFrame;

		internal bool done;
	}

	public static class PlayerLoop
	{
		private const float FrameTime = 1f / 30f;

		private static readonly List<Behaviour> live = new List<Behaviour>();

		private static readonly List<Coroutine> coroutines = new List<Coroutine>();

		private static readonly List<(float at, MonoBehaviour owner, string method, float repeat)> invokes = new List<(float, MonoBehaviour, string, float)>();

		private static readonly List<(float at, Action action)> scheduled = new List<(float, Action)>();

		private static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();

		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		private static readonly Stopwatch clock = Stopwatch.StartNew();

		private static double lastFrame;

		private static int deferring;

		internal static bool creatingAssets;

		internal static bool quitting;

		// Runs once a frame after Update: the tween engine hooks in here.
		internal static event Action onFrame;

		internal static double realtime => clock.Elapsed.TotalSeconds;

		public static void Post(Action action)
		{
			posted.Enqueue(action);
		}

		internal static void Schedule(float delay, Action action)
		{
			if (delay <= 0f && deferring == 0)
			{
				scheduled.Add((-1f, action));
				return;
			}
			scheduled.Add((Time.time + delay, action));
		}

		internal static void BeginDefer()
		{
			deferring++;
		}

		internal static void EndDefer()
		{
			if (--deferring == 0)
			{
				foreach (GameObject go in GameObject.AllLive().ToList())
				{
					foreach (Behaviour b in go.GetComponents<Behaviour>())
					{
						Refresh(b);
					}
				}
			}
		}

		internal static void ComponentAdded(Component c)
		{
			if (c is Behaviour b)
			{
				Refresh(b);
			}
		}

		internal static void ComponentDestroyed(Component c)
		{
			if (c is Behaviour b)
			{
				if (b.enableCalled)
				{
					b.enableCalled = false;
					live.Remove(b);
					Send(b, "OnDisable");
				}
				if (b.awoken)
				{
					Send(b, "OnDestroy");
				}
				StopCoroutine(b as MonoBehaviour, null, null);
				CancelInvoke(b as MonoBehaviour, null);
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			Refresh(b);
		}

		internal static void ActiveChanged(GameObject go, bool active)
		{
			foreach (Behaviour b in go.GetComponentsInChildren<Behaviour>(true))
			{
				Refresh(b);
				if (!b.gameObject.activeInHierarchy)
				{
					StopCoroutine(b as MonoBehaviour, null, null);
				}
			}
		}

		private static void Refresh(Behaviour b)
		{
			if (deferring > 0 || b.destroyed || b.gameObject == null)
			{
				return;
			}
			bool isLive = b.gameObject.activeInHierarchy;
			if (isLive && !b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
				if (b.destroyed || !b.gameObject.activeInHierarchy)
				{
					return;
				}
			}
			bool shouldBeEnabled = isLive && b.enabled;
			if (shouldBeEnabled && !b.enableCalled)
			{
				b.enableCalled = true;
				live.Add(b);
				Send(b, "OnEnable");
			}
			else if (!shouldBeEnabled && b.enableCalled)
			{
				b.enableCalled = false;
				live.Remove(b);
				Send(b, "OnDisable");
			}
		}

		private static MethodInfo Message(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo found))
			{
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				{
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				}
				methods[(type, name)] = found;
			}
			return found;
		}

		internal static object Send(Component c, string name, object arg = null)
		{
			MethodInfo m = Message(c.GetType(), name);
			if (m == null)
			{
				return null;
			}
			try
			{
				object result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
				// Any message whose method returns an IEnumerator is run here as a coroutine.
				// Unity does that only for some messages, such as Start, and not for Awake.
				if (result is IEnumerator routine && c is MonoBehaviour mb)
				{
					mb.StartCoroutine(routine);
				}
				return result;
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null)
			{
				throw new NullReferenceException("routine is null");
			}
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine, Coroutine coroutine)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.owner == owner && (coroutine == null || co == coroutine) && (routine == null || co.stack.Contains(routine)))
				{
					co.done = true;
					coroutines.Remove(co);
				}
			}
		}

		private static void Step(Coroutine co)
		{
			co.endOfFrame = false;
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					more = false;
					co.stack.Clear();
				}
				if (co.done)
				{
					return;
				}
				if (!more)
				{
					if (co.stack.Count > 0)
					{
						co.stack.Pop();
					}
					if (co.stack.Count == 0)
					{
						co.done = true;
						coroutines.Remove(co);
						return;
					}
					continue;
				}
				switch (top.Current)
				{
					case WaitForSeconds w:
						co.resumeAt = Time.time + w.seconds;
						return;
					case Coroutine other:
						co.waitingFor = other;
						return;
					case WaitForEndOfFrame _:
						co.endOfFrame = true;
						return;
					case IEnumerator nested:
						co.stack.Push(nested);
						continue;
					default:
						co.resumeAt = 0f;
						return;
				}
			}
		}

		private static bool Ready(Coroutine co)
		{
			if (co.waitingFor != null)
			{
				if (!co.waitingFor.done)
				{
					return false;
				}
				co.waitingFor = null;
			}
			return Time.time >= co.resumeAt;
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add((Time.time + time, owner, method, repeat));
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return invokes.Any(i => i.owner == owner && i.method == method);
		}

		// One frame, in Unity's order: posted callbacks, scene load, Start, Update, coroutines, Invoke, tweens, LateUpdate, end of frame.
		public static void Frame()
		{
			// A frame here never sends FixedUpdate or steps physics, and it renders nothing. Unity
			// calls FixedUpdate at its fixed time step between frames.
			double now = realtime;
			Time.unscaledDeltaTime = (float)Math.Min(now - lastFrame, Time.maximumDeltaTime);
			lastFrame = now;
			Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.unscaledTime += Time.unscaledDeltaTime;
			Time.frameCount++;
			while (posted.TryDequeue(out Action action))
			{
				Run(action);
			}
			SceneManager.LoadPending();
			RunScheduled();
			foreach (Behaviour b in live.ToArray())
			{
				if (b.enableCalled && !b.started)
				{
					b.started = true;
					Send(b, "Start");
				}
			}
			foreach (Behaviour b in live.ToArray())
			{
				if (b.enableCalled && b.started)
				{
					Send(b, "Update");
				}
			}
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (!co.done && !co.endOfFrame && co.owner != null && Ready(co))
				{
					Step(co);
				}
			}
			foreach (var i in invokes.ToArray())
			{
				if (i.at <= Time.time && invokes.Remove(i) && i.owner != null)
				{
					if (i.repeat > 0f)
					{
						invokes.Add((i.at + i.repeat, i.owner, i.method, i.repeat));
					}
					if (i.owner.isActiveAndEnabled || i.repeat <= 0f)
					{
						Send(i.owner, i.method);
					}
				}
			}
			RunScheduled();
			Run(() => onFrame?.Invoke());
			foreach (Behaviour b in live.ToArray())
			{
				if (b.enableCalled && b.started)
				{
					Send(b, "LateUpdate");
				}
			}
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (!co.done && co.endOfFrame)
				{
					Step(co);
				}
			}
		}

		// Destroy and what else waits for its time; a Destroy ends its object before the next frame's Start.
		private static void RunScheduled()
		{
			foreach (var s in scheduled.ToArray())
			{
				if (s.at <= Time.time && scheduled.Remove(s))
				{
					Run(s.action);
				}
			}
		}

		private static void Run(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}

		public static void RunFrames(int n)
		{
			for (int i = 0; i < n; i++)
			{
				Frame();
			}
		}

		// Runs frames in real time, as the game's timers read the system clock too, until the frame clock has also
		// advanced that far (a slow frame counts for at most Time.maximumDeltaTime).
		public static void RunFor(float seconds)
		{
			double end = realtime + seconds;
			float gameEnd = Time.time + seconds * Time.timeScale;
			do
			{
				Frame();
				double wait = Math.Min(FrameTime, end - realtime);
				if (wait > 0)
				{
					Thread.Sleep(TimeSpan.FromSeconds(wait));
				}
			}
			while ((realtime < end || Time.time < gameEnd) && !quitting);
		}

		internal static void SendToAll(string message, object arg)
		{
			foreach (Behaviour b in live.ToArray())
			{
				Send(b, message, arg);
			}
		}

		internal static void Quit()
		{
			if (quitting)
			{
				return;
			}
			quitting = true;
			// Quitting here sends only OnApplicationQuit, and only to the enabled behaviours of
			// active objects. Unity then goes on to tear the scene down with OnDisable and
			// OnDestroy.
			SendToAll("OnApplicationQuit", null);
			PlayerPrefs.Save();
		}

		public static void Main(string[] args)
		{
			Console.OutputEncoding = Encoding.UTF8;
			SceneManager.LoadScene(0);
			Frame();
			string line;
			while (!quitting && (line = Console.ReadLine()) != null)
			{
				Run(() => Command(line.Trim()));
			}
			Quit();
		}

		public static void Command(string line)
		{
			string[] parts = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0)
			{
				return;
			}
			string rest = parts.Length > 1 ? parts[1] : "";
			switch (parts[0])
			{
				case "show":
					Show(rest);
					break;
				case "click":
					Click(rest);
					Frame();
					break;
				case "type":
					string path = FindPathPrefix(rest);
					GameObject field = ResolvePath(path);
					InputField input = field?.GetComponent<InputField>();
					if (field?.GetComponent<Slider>() is Slider slider && rest.Length > path.Length)
					{
						slider.value = float.Parse(rest.Substring(path.Length + 1), System.Globalization.CultureInfo.InvariantCulture);
						Frame();
						break;
					}
					if (input == null)
					{
						Console.WriteLine("no input field at " + rest);
						break;
					}
					input.text = rest.Length > path.Length ? rest.Substring(path.Length + 1) : "";
					input.onEndEdit.Invoke(input.text);
					Frame();
					break;
				case "wait":
					RunFor(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture));
					break;
				case "pause":
					SendToAll("OnApplicationPause", true);
					Frame();
					break;
				case "resume":
					SendToAll("OnApplicationPause", false);
					Frame();
					break;
				case "drag":
					float[] d = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
					Drag(new Vector2(d[0], d[1]), new Vector2(d[2], d[3]));
					break;
				case "key":
					if (!Enum.TryParse(rest, true, out KeyCode key) || !Enum.IsDefined(key))
					{
						Console.WriteLine("no key " + rest);
						break;
					}
					Input.keys.Add(key);
					Frame();
					Input.keys.Remove(key);
					Frame();
					break;
				case "offline":
				case "online":
					Environment.SetEnvironmentVariable("SECURITY_OFFLINE", parts[0] == "offline" ? "1" : null);
					break;
				case "quit":
					Quit();
					break;
				default:
					Console.WriteLine("commands: show [path], click path, type path text, wait seconds, pause, resume, drag x y dx dy, key Name, offline, online, quit");
					break;
			}
		}

		// One finger: down at the point, moved by the offset over a few frames, then lifted.
		private static void Drag(Vector2 from, Vector2 by)
		{
			const int steps = 5;
			Input.currentTouches = new[] { new Touch { phase = TouchPhase.Began, position = from } };
			Frame();
			for (int i = 1; i <= steps; i++)
			{
				Input.currentTouches = new[] { new Touch { phase = TouchPhase.Moved, position = from + by * i / steps, deltaPosition = by / steps } };
				Frame();
			}
			Input.currentTouches = new[] { new Touch { phase = TouchPhase.Ended, position = from + by } };
			Frame();
			Input.currentTouches = new Touch[0];
			Frame();
		}

		// The longest leading part of "path text" that names an object.
		private static string FindPathPrefix(string rest)
		{
			string[] words = rest.Split(' ');
			for (int n = words.Length; n > 0; n--)
			{
				string candidate = string.Join(" ", words.Take(n));
				if (ResolvePath(candidate) != null)
				{
					return candidate;
				}
			}
			return rest;
		}

		// A path from a scene root; "name[2]" is the second of the siblings of that name.
		public static GameObject ResolvePath(string path)
		{
			IEnumerable<Transform> found = GameObject.roots.ToArray().Where(r => r.activeInHierarchy).Select(r => r.transform);
			bool root = true;
			foreach (string part in path.Trim('/').Split('/'))
			{
				int open = part.EndsWith("]") ? part.LastIndexOf('[') : -1;
				string name = open > 0 ? part.Substring(0, open) : part;
				IEnumerable<Transform> named = (root ? found : found.Take(1).SelectMany(t => t.children)).Where(t => t.gameObject.name == name);
				found = open > 0 && int.TryParse(part.Substring(open + 1, part.Length - open - 2), out int n) ? named.Skip(n - 1).Take(1) : named;
				root = false;
			}
			return found.FirstOrDefault()?.gameObject;
		}

		private static void Show(string path)
		{
			if (path.Length == 0)
			{
				foreach (GameObject root in GameObject.roots.ToArray())
				{
					Print(root.transform, 0);
				}
				return;
			}
			GameObject go = ResolvePath(path);
			if (go == null)
			{
				Console.WriteLine("nothing at " + path);
				return;
			}
			Print(go.transform, 0);
		}

		private static void Print(Transform t, int depth)
		{
			if (!t.gameObject.activeSelf)
			{
				return;
			}
			StringBuilder sb = new StringBuilder(new string(' ', depth * 2)).Append(t.gameObject.name);
			foreach (Component c in t.gameObject.GetComponents<Component>())
			{
				switch (c)
				{
					case Text text:
						sb.Append(" \"").Append(text.text).Append('"');
						break;
					case TMPro.TMP_Text tmp:
						sb.Append(" \"").Append(tmp.text).Append('"');
						break;
					case InputField input:
						sb.Append(" [input \"").Append(input.text).Append("\"]");
						break;
					case Button button:
						sb.Append(button.interactable ? " [button]" : " [button, disabled]");
						break;
					case Toggle toggle:
						sb.Append(toggle.isOn ? " [on]" : " [off]");
						break;
					case Camera camera:
						sb.Append(" [camera at ").Append(camera.transform.position).Append(", size ").Append(camera.orthographicSize.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture)).Append(']');
						break;
					case Slider slider:
						sb.Append(" [slider ").Append(slider.value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture)).Append(']');
						break;
				}
			}
			Console.WriteLine(sb.ToString());
			foreach (Transform child in t.children.ToArray())
			{
				Print(child, depth + 1);
			}
		}

		// A tap: pointer down (handlers, EventTrigger, OnMouseDown), then the click (Button, Toggle, handlers, EventTrigger).
		private static void Click(string path)
		{
			// The tap goes straight to the components of the object at the path, with no raycast
			// and no passing up to parents. Unity's EventSystem hands a pointer event to the
			// nearest object up the hierarchy that handles it.
			GameObject go = ResolvePath(path);
			if (go == null)
			{
				Console.WriteLine("nothing at " + path);
				return;
			}
			PointerEventData data = new PointerEventData();
			foreach (Component c in go.GetComponents<Component>())
			{
				if (c is IPointerDownHandler down)
				{
					down.OnPointerDown(data);
				}
				Trigger(c, EventTriggerType.PointerDown, data);
				// OnMouseDown goes here to every active and enabled MonoBehaviour on the object.
				// Unity sends it only to an object whose Collider the mouse hits.
				if (c is MonoBehaviour mb && mb.isActiveAndEnabled)
				{
					Send(mb, "OnMouseDown");
				}
			}
			Button button = go.GetComponent<Button>();
			Toggle toggle = go.GetComponent<Toggle>();
			if (button != null)
			{
				if (button.interactable && button.isActiveAndEnabled)
				{
					button.onClick.Invoke();
				}
				else
				{
					Console.WriteLine(path + " is not interactable");
				}
			}
			else if (toggle != null && toggle.interactable && toggle.isActiveAndEnabled)
			{
				toggle.isOn = !toggle.isOn;
			}
			foreach (Component c in go.GetComponents<Component>())
			{
				if (c is IPointerClickHandler click)
				{
					click.OnPointerClick(data);
				}
				Trigger(c, EventTriggerType.PointerClick, data);
			}
		}

		private static void Trigger(Component c, EventTriggerType type, PointerEventData data)
		{
			if (c is EventTrigger trigger)
			{
				foreach (EventTrigger.Entry entry in trigger.triggers.ToArray())
				{
					if (entry.eventID == type)
					{
						entry.callback.Invoke(data);
					}
				}
			}
		}
	}
}
