/*
 * Serializable inspector record that pairs an object to unlock with its condition objects and an
 * unlocked flag.
 */
using System;
using UnityEngine;

[Serializable]
public class Unlockable
{
	public bool Unlocked => _unlocked;

	public bool ConditionCheck()
	{
		return default(bool);
	}

	public void Unlock()
	{
	}

	[SerializeField]
	private GameObject ToBeUnlocked;

	[SerializeField]
	private GameObject[] Conditions;

	private bool _unlocked;
}
