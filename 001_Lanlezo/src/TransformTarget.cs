/*
 * Serializable pair of transforms: an instigator and a target.
 */
using System;
using UnityEngine;

[Serializable]
public class TransformTarget
{
	public Transform instigator;

	public Transform target;
}
