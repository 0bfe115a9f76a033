// Stand-in for UnityEngine.Events and UnityEngine.EventSystems: real listener lists, EventTrigger entries and the pointer handlers.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	[Serializable]
	public abstract class UnityEventBase
	{
		internal readonly List<Delegate> listeners = new List<Delegate>();

		public void RemoveAllListeners()
		{
			// Clears every listener here; Unity keeps the persistent ones.
			listeners.Clear();
		}

		public int GetPersistentEventCount()
		{
			// Counts the listeners added by AddListener; Unity's count holds only persistent
			// listeners set in the Inspector, never those added at runtime.
			return listeners.Count;
		}

		// As Unity does, a listener whose object was destroyed is not called.
		protected static bool Allowed(Delegate listener)
		{
			return !(listener.Target is Object o) || o != null;
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call)
		{
			listeners.Add(call);
		}

		public void RemoveListener(UnityAction call)
		{
			listeners.Remove(call);
		}

		public void Invoke()
		{
			foreach (UnityAction listener in listeners.ToArray())
			{
				if (Allowed(listener))
				{
					listener();
				}
			}
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call)
		{
			listeners.Add(call);
		}

		public void RemoveListener(UnityAction<T0> call)
		{
			listeners.Remove(call);
		}

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> listener in listeners.ToArray())
			{
				if (Allowed(listener))
				{
					listener(arg0);
				}
			}
		}
	}

	[Serializable]
	public class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call)
		{
			listeners.Add(call);
		}

		public void RemoveListener(UnityAction<T0, T1> call)
		{
			listeners.Remove(call);
		}

		public void Invoke(T0 arg0, T1 arg1)
		{
			foreach (UnityAction<T0, T1> listener in listeners.ToArray())
			{
				if (Allowed(listener))
				{
					listener(arg0, arg1);
				}
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	using UnityEngine.Events;

	public abstract class AbstractEventData
	{
		public bool used { get; private set; }

		public void Use()
		{
			used = true;
		}
	}

	public class BaseEventData : AbstractEventData
	{
	}

	public class PointerEventData : BaseEventData
	{
		public Vector2 position { get; set; }
	}

	public interface IEventSystemHandler
	{
	}

	public interface IPointerDownHandler : IEventSystemHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerClickHandler : IEventSystemHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}

	public enum EventTriggerType
	{
		PointerEnter,
		PointerExit,
		PointerDown,
		PointerUp,
		PointerClick
	}

	public abstract class UIBehaviour : MonoBehaviour
	{
	}

	public class EventTrigger : MonoBehaviour
	{
		[Serializable]
		public class TriggerEvent : UnityEvent<BaseEventData>
		{
		}

		[Serializable]
		public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.PointerClick;

			public TriggerEvent callback = new TriggerEvent();
		}

		[SerializeField] private List<Entry> m_Delegates = new List<Entry>();

		public List<Entry> triggers
		{
			get { return m_Delegates; }
			set { m_Delegates = value; }
		}
	}

	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }
	}
}

namespace UnityEngine.Networking
{
}

namespace SimpleJSON
{
}

namespace Dreamteck.Splines
{
}
