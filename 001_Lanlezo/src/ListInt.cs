using System;
using System.Collections.Generic;

/// <summary>
/// Wraps the list so it can sit inside another serialized list.
/// </summary>
[Serializable]
public class ListInt
{
	public List<int> list;
}
