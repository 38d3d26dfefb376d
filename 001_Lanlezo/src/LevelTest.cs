/*
 * Level setup component whose inspector fields pick a zone and bed count and group the objects
 * behind reception, ER level and pharmacy expansions.
 */
using System;
using UnityEngine;

public class LevelTest : MonoBehaviour
{
	/// <summary>
	/// Range only limits the inspector slider to 0–11, and values assigned from code are not
	/// clamped.
	/// </summary>
	[Range(0f, 11f)]
	public int Zone;

	[Range(0f, 4f)]
	public int BedAmount;

	public ZoneData[] ZoneData;

	public GameObject[] Reception1;

	private bool _reception1Active;

	public GameObject[] Reception2Enable;

	public GameObject[] Reception2Disable;

	private bool _reception2Active;

	public GameObject[] ERLevel2Enables;

	public ExpansionChanges ERLevel2;

	public GameObject[] ERLevel3Enables;

	public ExpansionChanges ERLevel3;

	public GameObject[] PharmacyEnables;

	public ExpansionChanges PharmacyChanges;

	private bool _pharmacyActive;

	public void ToggleZone()
	{
	}

	public void ToggleReception1()
	{
	}

	public void ToggleReception2()
	{
	}

	public void ToggleERLevel(int level)
	{
	}

	public void TogglePharmacy()
	{
	}
}
