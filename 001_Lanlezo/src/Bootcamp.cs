using UnityEngine;

/// <summary>
/// The first-run tutorial ward: whether this level is it, and how far its steps have gone.
/// </summary>
public class Bootcamp : Singleton<Bootcamp>
{
    [SerializeField] private bool _isBootcamp;
    [SerializeField] private BootcampState _state;

    public bool IsBootcamp => _isBootcamp;
    public BootcampState State => _state;
}
