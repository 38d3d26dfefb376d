/*
 * Wraps a float list in a class so it serializes as one field.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ListFloat
{
	public List<float> list;
}
