/*
 * Serializable zone record that pairs the zone's expansion changes with its bed unlock entries.
 */
using System;
using UnityEngine;

[Serializable]
public class ZoneData
{
	public void EnableZone()
	{
	}

	public void DisableZone()
	{
	}

	public void EnableBeds(int bedNum)
	{
	}

	[SerializeField]
	private ExpansionChanges ZoneObject;

	[SerializeField]
	private BedUnlockData[] Beds;
}
