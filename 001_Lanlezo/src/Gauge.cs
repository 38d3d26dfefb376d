using UnityEngine;

/// <summary>
/// A gauge in the world: the square that stands up when there is something to give, the black
/// cover over it, and whether it is rising now.
/// </summary>
public class Gauge : MonoBehaviour
{
    [SerializeField] private Transform _square;
    [SerializeField] private Transform _black;

    public Transform Square => _square;
    public Transform Black => _black;
    public bool IsGaugeRisingUp { get; set; }
}
