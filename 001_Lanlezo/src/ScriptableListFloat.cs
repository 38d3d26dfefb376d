using Obvious.Soap;
using UnityEngine;

/// <summary>
/// A list of floats kept as an asset, like ScriptableListInt; read by index, e.g. a multiplier per
/// upgrade level.
/// </summary>
[CreateAssetMenu(fileName = "ScriptableListFloat.asset", menuName = "BM/Variables/ScriptableListFloat")]
public class ScriptableListFloat : ScriptableVariable<ListFloat>
{
    public float this[int index] => Value.list[index];
}
