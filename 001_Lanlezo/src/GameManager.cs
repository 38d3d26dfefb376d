using UnityEngine;

/// <summary>
/// The game scene's heart: its state, which is Game once the scene has started, the hospital's type and the
/// switches its managers read.
/// </summary>
public class GameManager : Singleton<GameManager>
{
    public enum GameState
    {
        Loading,
        Game
    }

    [SerializeField] private HospitalType _hospitalType;
    [SerializeField] private bool _isStateHospital = true;
    [SerializeField] private bool _adMovement = true;

    public GameState CurrentState { get; private set; }
    public HospitalType HospitalType => _hospitalType;
    public bool IsStateHospital => _isStateHospital;
    public bool AdMovement => _adMovement;

    private void Start()
    {
        CurrentState = GameState.Game;
    }
}
