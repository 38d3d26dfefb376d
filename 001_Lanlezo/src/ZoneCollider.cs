/*
 * Tracks whether anything is inside this trigger: entering sets the flag, and exiting or
 * PlayerNotHere clears it, with no check of what collider entered.
 */
using UnityEngine;

/// <summary>
/// 행동 구역에 사람이 들어왔는지 확인
/// </summary>
public class ZoneCollider : MonoBehaviour
{
    [Tooltip("사람이 존 안에 있는지 확인")] [SerializeField]
    private bool _isPlayerHere;

    public bool IsPlayerHere => _isPlayerHere;

    private void OnTriggerEnter(Collider other)
    {
        _isPlayerHere = true;
    }

    private void OnTriggerExit(Collider other)
    {
        _isPlayerHere = false;
    }

    public void PlayerNotHere()
    {
        _isPlayerHere = false;
    }
}
