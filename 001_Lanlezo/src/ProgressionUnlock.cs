/*
 * Serializable pair of a level number and its UnlockCheck.
 */
using System;

[Serializable]
public class ProgressionUnlock
{
	public int Level;

	public UnlockCheck Unlock;
}
