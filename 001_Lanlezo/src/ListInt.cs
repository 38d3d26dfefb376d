/*
 * Serializable wrapper over an int list that starts empty; Count, the indexer, Clear and Add pass
 * straight through to it.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ListInt
{
	public List<int> list = new List<int>();

	public int Count => list.Count;

	public int this[int index] { get => list[index]; set => list[index] = value; }

	public void Clear() => list.Clear();

	public void Add(int value) => list.Add(value);
}
