using UnityEngine;

public class RepairStation : MonoBehaviour
{
    public int Index;
}
