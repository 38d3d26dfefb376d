using System;
using UnityEngine;

/// <summary>
/// Camera-direction settings; setters are protected, so only this class or a subclass can assign
/// them.
/// </summary>
public class DirectCamera : MonoBehaviour
{
	[SerializeField] private bool _audioEmitter;

	[SerializeField] private int _audioIndex;

	/// <summary>
	/// Whether the camera plays the treatment sound at AudioIndex while it shows its target.
	/// </summary>
	public bool audioEmitter => _audioEmitter;

	public int AudioIndex => _audioIndex;

	public Transform Follow { get; protected set; }

	public float OrthoSize { get; protected set; }

	public float Delay { get; protected set; }

	public float Duration { get; protected set; }

	public Action AfterDelayActions { get; protected set; }

	public Action AfterUnlockActions { get; protected set; }

	public float BetweenDelay { get; protected set; }

	public Action BetweenActions { get; protected set; }
}
