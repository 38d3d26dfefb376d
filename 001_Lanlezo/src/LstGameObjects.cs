/*
 * Serializable wrapper holding a list of GameObject references as one field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LstGameObjects
{
	public List<GameObject> list;
}
