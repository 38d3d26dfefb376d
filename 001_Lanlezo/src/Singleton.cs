using UnityEngine;

/// <summary>
/// Pass-through layer over StaticInstance whose Awake only defers to the base registration.
/// </summary>
public abstract class Singleton<T> : StaticInstance<T> where T : MonoBehaviour
{
	protected override void Awake()
	{
		base.Awake();
	}
}
