using System;
using System.Collections.Generic;

/// <summary>
/// A dictionary the Inspector can edit: its keys and values are set with the scene.
/// </summary>
[Serializable]
public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>
{
}
