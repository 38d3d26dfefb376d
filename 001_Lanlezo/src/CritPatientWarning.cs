using UnityEngine;
using UnityEngine.UI;

public class CritPatientWarning : MonoBehaviour
{
    [SerializeField] Image _timerFill;
    public TMPro.TextMeshProUGUI WarningText;
    /// <summary>
    /// AlertManager sets it from the critical patient's death timer.
    /// </summary>
    public float TimeLeft;

    private void Update()
    {
        WarningText.text = $"{TimeLeft:0}";
        _timerFill.fillAmount = TimeLeft / 20f;
    }
}
