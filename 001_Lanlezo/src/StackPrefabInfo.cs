using UnityEngine;

/// <summary>
/// The size of a carried stack item: its height and how many stand in one column.
/// </summary>
public class StackPrefabInfo : MonoBehaviour
{
    public static StackPrefabInfo info;

    public float Height = 0.3f;
    public int AmountPerColumn = 1;

    private void Awake()
    {
        info = this;
    }
}
