using UnityEngine;
using UnityEngine.UI;

public class CritPatientWarning : MonoBehaviour
{
    [SerializeField] Image _timerFill;
    /// <summary>
    /// Nothing in this class assigns this field, so another component must set it.
    /// </summary>
    public float TimeLeft;

    private void Update()
    {
    }
}
