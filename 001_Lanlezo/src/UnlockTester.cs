/*
 * Each press of P sets the next listed zone's cost to 0 and unlocks it, in array order; presses
 * after the last zone do nothing.
 */
using UnityEngine;

public class UnlockTester : MonoBehaviour
{
    [SerializeField] private MoneyZone _startMoneyStack;
    [SerializeField] private UnlockZone[] _unlocks;
    private int _index;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            if(_index>=_unlocks.Length)
                return;
            _unlocks[_index].SetCost(0);
            _unlocks[_index].UnlockObjects();
            _index++;
        }
        
    }
}
