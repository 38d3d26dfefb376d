/*
 * Serializable list of UnlockCheck entries, exposing only its count and read-only indexing.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ListUnlockCheck
{
	public List<UnlockCheck> list;

	public int Count => list.Count;

	public UnlockCheck this[int index] => list[index];
}
