// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour, Transform, RectTransform).
// Unity itself is not hosted here: this is the plain object hierarchy the game's code runs on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum HideFlags
	{
		None = 0,
		HideAndDontSave = 61
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public class Object
	{
		[SerializeField] private string m_Name = "";

		public HideFlags hideFlags;

		internal bool destroyed;

		public string name
		{
			get { return this is Component c && !(c.gameObject is null) ? c.gameObject.name : m_Name; }
			set { if (this is Component c && !(c.gameObject is null)) c.gameObject.name = value; else m_Name = value; }
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = x is null || x.destroyed;
			bool yNull = y is null || y.destroyed;
			if (xNull || yNull)
			{
				return xNull && yNull;
			}
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object exists)
		{
			return exists != null;
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : other == null && destroyed;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		public int GetInstanceID()
		{
			return base.GetHashCode();
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (obj == null)
			{
				return;
			}
			PlayerLoop.Schedule(t, () => DestroyImmediate(obj));
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj == null)
			{
				return;
			}
			if (obj is GameObject go)
			{
				go.DestroyTree();
			}
			else if (obj is Component c && !(c is Transform))
			{
				c.gameObject.components.Remove(c);
				c.OnDestroyed();
			}
			else
			{
				// A Transform lands here, and its GameObject and the other components stay live.
				// Unity refuses to destroy a Transform on its own.
				obj.destroyed = true;
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
			{
				// The flag is set on the root of whatever object is given. Unity only honours
				// DontDestroyOnLoad for root objects and warns otherwise.
				go.transform.root.gameObject.dontDestroyOnLoad = true;
			}
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return Instantiate(original, null);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return Instantiate(original, parent, false);
		}

		/// <summary>
		/// worldPositionStays is never passed to ObjectCopier.Copy, so true has no effect here. In
		/// Unity, true keeps the copy's world position under the new parent.
		/// </summary>
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject copy = ObjectCopier.Copy(source, parent);
			if (original is GameObject)
			{
				return copy as T;
			}
			return (T)(Object)copy.components[source.components.IndexOf((Component)(Object)original)];
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T copy = Instantiate(original, null);
			Transform t = (copy as GameObject)?.transform ?? (copy as Component).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			T copy = Instantiate(original, parent);
			Transform t = (copy as GameObject)?.transform ?? (copy as Component).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return FindObjectsOfType<T>().FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return GameObject.AllLive().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		internal bool activeSelfFlag = true;

		internal bool dontDestroyOnLoad;

		// A prefab loaded from Resources: an asset, never a live object.
		internal bool isAsset;

		internal static readonly List<GameObject> roots = new List<GameObject>();

		/// <summary>
		/// A plain field that accepts any string. Unity throws when the tag is not defined.
		/// </summary>
		public string tag = "Untagged";

		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, PlayerLoop.creatingAssets)
		{
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type type in components)
			{
				AddComponent(type);
			}
		}

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			// Every GameObject gets a RectTransform here. Unity gives a plain Transform to objects
			// outside the UI.
			components.Add(new RectTransform { gameObjectRef = this });
			if (!asset)
			{
				roots.Add(this);
			}
		}

		public Transform transform => (Transform)components[0];

		public GameObject gameObject => this;

		public bool activeSelf => activeSelfFlag;

		public bool activeInHierarchy => !destroyed && !isAsset && activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public Scene scene => SceneManager.GetActiveScene();

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value)
			{
				return;
			}
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			bool now = activeInHierarchy;
			if (was != now)
			{
				PlayerLoop.ActiveChanged(this, now);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform) || type == typeof(RectTransform))
			{
				return transform;
			}
			foreach (RequireComponent req in type.GetCustomAttributes<RequireComponent>(true))
			{
				foreach (Type t in new[] { req.m_Type0, req.m_Type1 })
				{
					if (t != null && GetComponent(t) == null)
					{
						AddComponent(t);
					}
				}
			}
			// DisallowMultipleComponent is not checked, so a second copy is added. Unity refuses
			// the second component.
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObjectRef = this;
			SerializedDefaults(c, 0);
			components.Add(c);
			PlayerLoop.ComponentAdded(c);
			return c;
		}

		// As Unity's serializer does, a serialized list or array gets an empty value and a serializable class an instance.
		internal static void SerializedDefaults(object target, int depth)
		{
			for (Type t = target.GetType(); t != null && t != typeof(Object) && t != typeof(object) && depth < 7; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Type type = f.FieldType;
					if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsNotSerialized || f.IsInitOnly || f.GetValue(target) != null)
					{
						continue;
					}
					if (type.IsArray)
					{
						f.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
					}
					else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
					{
						f.SetValue(target, Activator.CreateInstance(type));
					}
					else if (type.IsClass && type.IsSerializable && !type.IsAbstract && !(type.Namespace ?? "").StartsWith("System") && !typeof(Object).IsAssignableFrom(type) && !typeof(Delegate).IsAssignableFrom(type) && type != typeof(string) && type.GetConstructor(Type.EmptyTypes) != null)
					{
						object value = Activator.CreateInstance(type);
						SerializedDefaults(value, depth + 1);
						f.SetValue(target, value);
					}
				}
			}
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		}

		public T[] GetComponents<T>()
		{
			return components.Where(c => !c.destroyed).OfType<T>().ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return transform.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return transform.GetComponentsInChildren<T>(includeInactive);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			// options is ignored here. Unity logs an error under RequireReceiver when no component
			// has the method.
			foreach (Component c in components.ToArray())
			{
				MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m != null)
				{
					m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
				}
			}
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject root in roots.ToArray())
			{
				if (!root.activeInHierarchy)
				{
					continue;
				}
				// Names are matched whole, so a path such as a/b finds nothing here. Unity's Find
				// accepts a path.
				if (root.name == name)
				{
					return root;
				}
				foreach (Transform t in root.transform.GetComponentsInChildren<Transform>(false))
				{
					if (t.gameObject.name == name)
					{
						return t.gameObject;
					}
				}
			}
			return null;
		}

		internal static IEnumerable<GameObject> AllLive()
		{
			foreach (GameObject root in roots.ToArray())
			{
				foreach (Transform t in root.transform.GetComponentsInChildren<Transform>(true))
				{
					yield return t.gameObject;
				}
			}
		}

		internal void DestroyTree()
		{
			if (destroyed)
			{
				return;
			}
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.DestroyTree();
			}
			if (activeInHierarchy)
			{
				PlayerLoop.ActiveChanged(this, false);
			}
			foreach (Component c in components.ToArray())
			{
				c.OnDestroyed();
			}
			transform.SetParent(null);
			roots.Remove(this);
			destroyed = true;
		}
	}

	public class Component : Object
	{
		internal GameObject gameObjectRef;

		public GameObject gameObject => gameObjectRef;

		public Transform transform => gameObjectRef?.transform;

		public string tag => gameObject.tag;

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		public T[] GetComponents<T>()
		{
			return gameObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return transform.GetComponentsInChildren<T>(false).FirstOrDefault();
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return transform.GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			Collect(transform, includeInactive, found);
			return found.ToArray();
		}

		private static void Collect<T>(Transform t, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !t.gameObject.activeSelf)
			{
				return;
			}
			found.AddRange(t.gameObject.GetComponents<T>());
			foreach (Transform child in t.children.ToArray())
			{
				Collect(child, includeInactive, found);
			}
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null)
				{
					return c;
				}
			}
			return default(T);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObject.SendMessage(methodName, value, options);
		}

		internal virtual void OnDestroyed()
		{
			if (destroyed)
			{
				return;
			}
			PlayerLoop.ComponentDestroyed(this);
			destroyed = true;
		}
	}

	public class Behaviour : Component
	{
		[SerializeField] private bool m_Enabled = true;

		internal bool awoken;

		internal bool enableCalled;

		internal bool started;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
				{
					return;
				}
				m_Enabled = value;
				PlayerLoop.EnabledChanged(this);
			}
		}

		public bool isActiveAndEnabled => m_Enabled && gameObject != null && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return PlayerLoop.StartCoroutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}

		public void StopCoroutine(IEnumerator routine)
		{
			PlayerLoop.StopCoroutine(this, routine, null);
		}

		public void StopCoroutine(Coroutine routine)
		{
			PlayerLoop.StopCoroutine(this, null, routine);
		}

		public void StopAllCoroutines()
		{
			PlayerLoop.StopCoroutine(this, null, null);
		}

		public void Invoke(string methodName, float time)
		{
			PlayerLoop.Invoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			PlayerLoop.Invoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke()
		{
			PlayerLoop.CancelInvoke(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			PlayerLoop.CancelInvoke(this, methodName);
		}

		public bool IsInvoking(string methodName)
		{
			return PlayerLoop.IsInvoking(this, methodName);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();

		private Transform parentRef;

		[SerializeField] private Vector3 m_LocalPosition;

		[SerializeField] private Vector3 m_LocalScale = Vector3.one;

		[SerializeField] private Quaternion m_LocalRotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentRef; }
			set { SetParent(value); }
		}

		public Transform root => parentRef == null ? this : parentRef.root;

		public int childCount => children.Count;

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Vector3 position
		{
			// Only the parent's position is added; the parent's rotation and scale play no part.
			// Unity applies the full parent transform. rotation, lossyScale and GetWorldCorners
			// ignore the parents in the same way.
			get { return parentRef == null ? m_LocalPosition : parentRef.position + m_LocalPosition; }
			set { m_LocalPosition = parentRef == null ? value : value - parentRef.position; }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		public Vector3 lossyScale => m_LocalScale;

		public Quaternion localRotation
		{
			get { return m_LocalRotation; }
			set { m_LocalRotation = value; }
		}

		public Quaternion rotation
		{
			get { return m_LocalRotation; }
			set { m_LocalRotation = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return m_LocalRotation.eulerAngles; }
			set { m_LocalRotation = Quaternion.Euler(value); }
		}

		public Vector3 eulerAngles
		{
			get { return m_LocalRotation.eulerAngles; }
			set { m_LocalRotation = Quaternion.Euler(value); }
		}

		public void Rotate(Vector3 eulers)
		{
			localEulerAngles += eulers;
		}

		public void Rotate(float x, float y, float z)
		{
			Rotate(new Vector3(x, y, z));
		}

		public void Translate(Vector3 translation)
		{
			m_LocalPosition += translation;
		}

		public void SetParent(Transform p)
		{
			SetParent(p, true);
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (parentRef == p)
			{
				return;
			}
			bool wasActive = gameObject.activeInHierarchy;
			Vector3 world = position;
			if (parentRef != null)
			{
				parentRef.children.Remove(this);
			}
			else
			{
				GameObject.roots.Remove(gameObject);
			}
			parentRef = p;
			if (p != null)
			{
				p.children.Add(this);
			}
			else if (!gameObject.isAsset && !gameObject.destroyed)
			{
				GameObject.roots.Add(gameObject);
			}
			if (worldPositionStays)
			{
				position = world;
			}
			if (wasActive != gameObject.activeInHierarchy)
			{
				PlayerLoop.ActiveChanged(gameObject, !wasActive);
			}
		}

		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.gameObject.name == part);
				if (t == null)
				{
					return null;
				}
			}
			return t;
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public int GetSiblingIndex()
		{
			return parentRef == null ? GameObject.roots.IndexOf(gameObject) : parentRef.children.IndexOf(this);
		}

		public void SetSiblingIndex(int index)
		{
			if (parentRef == null)
			{
				// A root object keeps its place here. Unity reorders root objects within the
				// scene.
				return;
			}
			parentRef.children.Remove(this);
			parentRef.children.Insert(Math.Max(0, Math.Min(index, parentRef.children.Count)), this);
		}

		public void SetAsFirstSibling()
		{
			SetSiblingIndex(0);
		}

		public void SetAsLastSibling()
		{
			SetSiblingIndex(int.MaxValue);
		}

		public bool IsChildOf(Transform p)
		{
			for (Transform t = this; t != null; t = t.parentRef)
			{
				if (t == p)
				{
					return true;
				}
			}
			return false;
		}

		public void DetachChildren()
		{
			foreach (Transform child in children.ToArray())
			{
				child.SetParent(null);
			}
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToList().GetEnumerator();
		}

		internal override void OnDestroyed()
		{
			destroyed = true;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f);

		public Vector2 anchorMax = new Vector2(0.5f, 0.5f);

		public Vector2 pivot = new Vector2(0.5f, 0.5f);

		public Vector2 sizeDelta = new Vector2(100f, 100f);

		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Vector2 offsetMin
		{
			get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
			set
			{
				Vector2 offset = value - offsetMin;
				sizeDelta -= offset;
				anchoredPosition += Vector2.Scale(offset, Vector2.one - pivot);
			}
		}

		public Vector2 offsetMax
		{
			get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
			set
			{
				Vector2 offset = value - offsetMax;
				sizeDelta += offset;
				anchoredPosition += Vector2.Scale(offset, pivot);
			}
		}

		/// <summary>
		/// The anchors are never read, so the size is always sizeDelta. In Unity, stretched anchors
		/// add a share of the parent's size.
		/// </summary>
		public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);

		public void GetWorldCorners(Vector3[] fourCornersArray)
		{
			Rect r = rect;
			Vector3 p = position;
			fourCornersArray[0] = p + new Vector3(r.x, r.y);
			fourCornersArray[1] = p + new Vector3(r.x, r.y + r.height);
			fourCornersArray[2] = p + new Vector3(r.x + r.width, r.y + r.height);
			fourCornersArray[3] = p + new Vector3(r.x + r.width, r.y);
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		internal Type m_Type0;

		internal Type m_Type1;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}

		public RequireComponent(Type requiredComponent, Type requiredComponent2)
		{
			m_Type0 = requiredComponent;
			m_Type1 = requiredComponent2;
		}
	}

	[AttributeUsage(AttributeTargets.All)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.All)]
	public class PropertyAttribute : Attribute
	{
	}

	public class HeaderAttribute : PropertyAttribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	public class TooltipAttribute : PropertyAttribute
	{
		public TooltipAttribute(string tooltip)
		{
		}
	}

	public class SpaceAttribute : PropertyAttribute
	{
		public SpaceAttribute(float height = 8f)
		{
		}
	}

	public class RangeAttribute : PropertyAttribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class CreateAssetMenuAttribute : Attribute
	{
		public string fileName { get; set; }

		public string menuName { get; set; }

		public int order { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class DisallowMultipleComponent : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute
	{
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)Activator.CreateInstance(typeof(T), true);
		}
	}
}
