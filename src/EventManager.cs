/*
 * Keeps a name-keyed registry of Unity event objects on a singleton instance, so code can
 * subscribe to and raise events by string name with zero, one or two typed arguments. AddListener
 * creates the event for a name on first use and stores it. Later AddListener, TriggerEvent and
 * RemoveListener calls look that event up and require its stored type to match exactly the type
 * their generic arguments imply. Triggers and removals ignore a name with no entry, but a type
 * mismatch throws. When no instance exists, nothing is stored or raised.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Debug = UnityEngine.Debug;
using UnityEngine.Events;

public class EventManager : Singleton<EventManager>
{
	/// <summary>
	/// Holds one entry per name; whichever AddListener overload first registers a name fixes its
	/// value type, and no entry is ever removed.
	/// </summary>
	private readonly Dictionary<string, object> events = new Dictionary<string, object>();
	protected EventManager() { }

	private const string DifferentTypeMessage = "Event '{0}' has different type: {1}";

	/// <summary>
	/// Returns null both when there is no instance and when the name is unregistered, and
	/// EventOfRightTypeExist treats either case as absence.
	/// </summary>
	private static object GetEvent(string eventName)
	{
		try
		{
			if (Instance != null)
			{
				return Instance.events[eventName];
			}
		}
		catch (KeyNotFoundException)
		{
			return null;
		}

		return null;
	}

	public static void TriggerEvent<T>(string eventName, T param1)
	{
		if (EventOfRightTypeExist(eventName, typeof(UnitySingleParamEvent<T>)))
		{
			var ev = (UnitySingleParamEvent<T>) GetEvent(eventName);
			ev.Invoke(param1);
		}
	}

	private static void AddEvent(string eventName, object e)
	{
		if (Instance != null)
		{
			// Only AddListener calls this, after finding the name absent, so Add never meets a
			// duplicate key; with no instance, the new event and its listener are dropped.
			Instance.events.Add(eventName, e);
		}
	}

	public static void RemoveListener(string eventName, UnityAction listener)
	{
		if (!EventOfRightTypeExist(eventName, typeof(UnityEvent)))
		{
			return;
		}

		var ev = (UnityEvent) GetEvent(eventName);
		// The event stays registered even with no listeners left, so a later AddListener for this
		// name reuses it.
		ev.RemoveListener(listener);
	}

	private static bool EventOfRightTypeExist(string eventName, Type rightType)
	{
		var ev = GetEvent(eventName);
		if (ev == null) return false;

		var actualType = ev.GetType();
		// The types must match exactly: after AddListener<float>("x", ...), TriggerEvent("x", 1)
		// infers T as int, compares against the float event type and throws.
		if (actualType != rightType)
		{
			throw new System.Exception(String.Format(DifferentTypeMessage, eventName, actualType));
		}
		return true;
	}

	public static void TriggerEvent<T0,T1>(string eventName, T0 param1, T1 param2)
	{
		if (EventOfRightTypeExist(eventName, typeof(UnityDoubleParamEvent<T0,T1>)))
		{
			var ev = (UnityDoubleParamEvent<T0,T1>)GetEvent(eventName);
			ev.Invoke(param1,param2);
		}
	}

	public static void RemoveListener<T0,T1>(string eventName, UnityAction<T0,T1> listener)
	{
		if (!EventOfRightTypeExist(eventName, typeof(UnityDoubleParamEvent<T0,T1>)))
		{
			return;
		}

		var ev = (UnityDoubleParamEvent<T0,T1>)GetEvent(eventName);
		ev.RemoveListener(listener);
	}

	public static void AddListener<T0,T1>(string eventName, UnityAction<T0,T1> listener)
	{
		if (EventOfRightTypeExist(eventName, typeof(UnityDoubleParamEvent<T0,T1>)))
		{
			var ev = (UnityDoubleParamEvent<T0,T1>)GetEvent(eventName);
			ev.AddListener(listener);
			return;
		}

		var e = new UnityDoubleParamEvent<T0,T1>();
		e.AddListener(listener);
		AddEvent(eventName, e);
	}

	public static void TriggerEvent(string eventName)
	{
		if (EventOfRightTypeExist(eventName, typeof(UnityEvent)))
		{
			var ev = (UnityEvent)GetEvent(eventName);
			ev.Invoke();
		}
	}

	public static void RemoveListener<T>(string eventName, UnityAction<T> listener)
	{
		if (!EventOfRightTypeExist(eventName, typeof(UnitySingleParamEvent<T>)))
		{
			return;
		}

		var ev = (UnitySingleParamEvent<T>)GetEvent(eventName);
		ev.RemoveListener(listener);
	}

	public static void AddListener(string eventName, UnityAction listener)
	{
		if (EventOfRightTypeExist(eventName, typeof(UnityEvent)))
		{
			var ev = (UnityEvent)GetEvent(eventName);
			ev.AddListener(listener);
			return;
		}

		var e = new UnityEvent();
		e.AddListener(listener);
		AddEvent(eventName, e);
	}

	public static void AddListener<T>(string eventName, UnityAction<T> listener)
	{
		if (EventOfRightTypeExist(eventName, typeof(UnitySingleParamEvent<T>)))
		{
			var ev = (UnitySingleParamEvent<T>)GetEvent(eventName);
			ev.AddListener(listener);
			return;
		}

		var e = new UnitySingleParamEvent<T>();
		e.AddListener(listener);
		AddEvent(eventName, e);
	}
}
