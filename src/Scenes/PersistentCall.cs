// A call that a prefab keeps in its serialized data, as Unity keeps a Button's or an EventTrigger's persistent
// listener (target object, component and public method, here "Component.Method"): a view that is instantiated at run time (a powerup's
// animation …) carries it, and the copy calls its own target. On Awake it adds the call to the Button of its object,
// or else to a pointer-click entry of its EventTrigger (added if missing).
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PersistentCall : MonoBehaviour
{
	public GameObject target;

	public string method;

	private void Awake()
	{
		string[] parts = method.Split('.');
		Action call = () =>
		{
			Component c = Array.Find(target.GetComponents<Component>(), x => x.GetType().Name == parts[0]);
			c.GetType().GetMethod(parts[1], Type.EmptyTypes).Invoke(c, null);
		};
		Button button = GetComponent<Button>();
		if (button != null)
		{
			button.onClick.AddListener(() => call());
			return;
		}
		EventTrigger trigger = GetComponent<EventTrigger>() ?? gameObject.AddComponent<EventTrigger>();
		EventTrigger.Entry entry = new EventTrigger.Entry { eventID = EventTriggerType.PointerClick };
		entry.callback.AddListener(_ => call());
		trigger.triggers.Add(entry);
	}
}
