using UnityEngine;

/// <summary>
/// What a patient's visit is worth, paid when it is billed.
/// </summary>
public class ResultManager : MonoBehaviour
{
    public float Reward;
}
