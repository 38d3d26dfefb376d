using System;
using System.Collections.Generic;

/// <summary>
/// Equipment settings shared by the whole game: how many patients each kind of equipment holds, and the news
/// that an equipment of a kind is free again.
/// </summary>
public static class StaticData
{
    public static Dictionary<string, int> EquipmentSpaces = new Dictionary<string, int>();
    public static event Action<string> OnEquipmentFree;

    public static int NumberOfAvailableEquipmentSpaces(string equipmentType)
    {
        return EquipmentSpaces.TryGetValue(equipmentType, out int spaces) ? spaces : 1;
    }

    public static void InvokeEquipmentFree(string equipmentType)
    {
        OnEquipmentFree?.Invoke(equipmentType);
    }
}
