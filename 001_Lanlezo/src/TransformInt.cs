/*
 * Serializable pair of a Transform and an integer value.
 */
using System;
using UnityEngine;

[Serializable]
public class TransformInt
{
	public Transform trans;

	public int intValue;
}
