/*
 * Serializable entry pairing a GameObject with a pool ID and an amount.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjectToPool
{
	public GameObject Object;

	public string PoolID;

	public int Amount;
}
