using Obvious.Soap;
using UnityEngine;

[CreateAssetMenu(fileName = "ScriptableListUnlockCheck.asset", menuName = "BM/Variables/ScriptableListUnlockCheck")]
public class ScriptableListUnlockCheck : ScriptableVariable<ListUnlockCheck>
{
    public UnlockCheck GetUnlockCheckAtIndex(int index)
    {
        // Returns null for an out-of-range index instead of throwing.
        if (index < 0 || index >= Value.Count)
            return null;

        return Value[index];
    }
}
