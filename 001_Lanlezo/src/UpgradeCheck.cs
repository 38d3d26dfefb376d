/*
 * Runs nothing: both Start and Update are empty.
 */
using UnityEngine;

public class UpgradeCheck : MonoBehaviour
{
    private void Start()
    {
    }
    
    private void Update()
    {
        
    }
}
