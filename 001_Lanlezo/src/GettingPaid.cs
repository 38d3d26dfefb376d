using UnityEngine;

/// <summary>
/// Who is paid for the work.
/// </summary>
public class GettingPaid : MonoBehaviour
{
    public GameObject Owner;
}
