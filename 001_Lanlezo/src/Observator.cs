using UnityEngine;

/// <summary>
/// Marks an unlock whose camera tour still waits for the player; removing it lets the game go on.
/// </summary>
public class Observator : MonoBehaviour
{
}
