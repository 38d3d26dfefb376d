/*
 * Holds a serialised ReceptionZone reference; its Awake does nothing with it.
 */
using Obvious.Soap;
using UnityEngine;

public class UnlockReceptionAI : MonoBehaviour
{
    [SerializeField] private ReceptionZone _receptionZone;
    
    private void Awake()
    {
    }
}
