using UnityEngine;

/// <summary>
/// One part of a bed's look: the mesh of each upgrade level, shown for the level reached.
/// </summary>
public class UpgradeOptionHandler : MonoBehaviour
{
    [SerializeField] private GameObject[] _levelMeshes;

    public void HandleMesh(int level, int option)
    {
        for (int i = 0; i < _levelMeshes.Length; i++)
            _levelMeshes[i].SetActive(i == level);
    }
}
