using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SettingsToggle : MonoBehaviour
{
    [SerializeField] private int _toggleType;
    private bool _isOn;
    [SerializeField] private Image _bar;
    [SerializeField] private RectTransform _circle;
    [SerializeField] private Color _onColor, _offColor;
    [SerializeField] private GameObject _onText, _offText;
    private bool _canToggle;

    private void Start()
    {
    }

    public void ToggleButtonInitial()
    {
    }

    public void ToggleButton()
    {
    }

    /// <summary>
    /// Calling this directly only creates the enumerator, so it must be passed to StartCoroutine to
    /// run.
    /// </summary>
    private IEnumerator MoveCircle()
    {
        yield return null;
    }

    private void ToggleBar()
    {
    }
}
