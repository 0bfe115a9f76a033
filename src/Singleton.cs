/*
 * Gives scripts one shared T: the last one to wake, or else one found in the scene.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<T>();
			}
			return instance;
		}
	}

	private void Awake()
	{
		instance = this as T;
	}
}
