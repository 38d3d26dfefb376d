/*
 * A saved list of ints, stored in PlayerPrefs as comma-separated text under the asset name plus
 * its persistent id. It also finds where a value falls within the list.
 */
using System.Linq;
using System.Text;
using Obvious.Soap;
using UnityEngine;

[CreateAssetMenu(fileName = "ScriptableListInt.asset", menuName = "BM/Variables/ScriptableListInt")]
public class ScriptableListInt : ScriptableVariable<ListInt>
{
    [ContextMenu("Save")]
    public override void Save()
    {
        StringBuilder builder = new StringBuilder("");
        for (int i = 0; i < Value.Count; i++)
        {
            builder.Append($"{Value[i]}");

            // A comma goes only between entries, so [3,7,12] is saved as "3,7,12" and an empty
            // list as an empty string.
            if (i < Value.Count - 1)
                builder.Append(",");
        }

        string saveData = builder.ToString();
        PlayerPrefs.SetString($"{name}{_persistentId}", saveData);
    }

    public override void Load()
    {
        ListInt listInt = new ListInt();

        string loadedData = PlayerPrefs.GetString($"{name}{_persistentId}");

        // A missing or empty save keeps the asset's own list.
        if (!string.IsNullOrEmpty(loadedData))
        {
            listInt.Clear();
            // Surrounding brackets are stripped, so "[3,7]" loads the same as "3,7". Each piece
            // must parse as an int.
            var data = loadedData.Trim('[').Trim(']');
            Debug.LogWarning($"data : {data}");
            foreach (string d in data.Split(','))
            {
                listInt.Add(int.Parse(d));
            }

            Value = listInt;
        }
    }

    public int GetClosestSmallerElementIndex(int value)
    {
        // Returns the index of the last element strictly below value. It assumes an ascending
        // list. For the list [10,20,30], a value of 25 gives 1 and a value of 20 gives 0. An empty
        // list, or a value at or below the first element, also gives 0.
        int result = 0;
        for (int i = 0; i < Value.Count; i++)
        {
            if (value > Value[i])
                result = i;
            else
                break;
        }

        return result;
    }
}
