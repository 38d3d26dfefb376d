/*
 * Publishes each awakened subclass object as static Instance, and a later Awake overwrites it.
 */
using UnityEngine;

public abstract class StaticInstance<T> : MonoBehaviour where T : MonoBehaviour
{
	public static T Instance { get; private set; }

	protected virtual void Awake()
	{
		Instance = this as T;
	}

	protected virtual void OnApplicationQuit()
	{
	}
}
