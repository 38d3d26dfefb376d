/*
 * Drives one settings switch for music, sound or vibration. It shows the stored state on start.
 * Each tap asks SettingsManager to toggle, flips the local flag, recolors the bar and slides the
 * circle across over 0.2 seconds, and taps during the slide are ignored.
 */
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
    /// <summary>
    /// False until the stored state is shown and during each slide, so a tap can't toggle the
    /// setting while the circle is moving.
    /// </summary>
    private bool _canToggle;
    private const float CIRCLE_MOVE_TIME = 0.2f;

    private void Start()
    {
        ToggleButtonInitial();
    }

    /// <summary>
    /// Shows the stored state (0 music, 1 sound, 2 vibration) at once: bar, texts and circle.
    /// </summary>
    public void ToggleButtonInitial()
    {
        // On mirrors the stored mute flag for the chosen setting.
        _isOn = _toggleType == 0 ? PlayerPrefsManager.BGMMute : _toggleType == 1 ? PlayerPrefsManager.SFXMute : PlayerPrefsManager.HapticMute;
        ToggleBar();
        _circle.anchoredPosition = CirclePosition();
        _canToggle = true;
    }

    public void ToggleButton()
    {
        if (!_canToggle) return;
        if (_toggleType == 0) SettingsManager.Instance.ToggleBGMVolume();
        else if (_toggleType == 1) SettingsManager.Instance.ToggleSFXVolume();
        else SettingsManager.Instance.ToggleHaptic();
        _isOn = !_isOn;
        ToggleBar();
        StartCoroutine(MoveCircle());
    }

    private IEnumerator MoveCircle()
    {
        _canToggle = false;
        Vector2 from = _circle.anchoredPosition, to = CirclePosition();
        // t / CIRCLE_MOVE_TIME runs from 0 toward 1; with 0.05 s frames, the circle is a quarter
        // of the way across after one frame.
        for (float t = 0f; t < CIRCLE_MOVE_TIME; t += Time.deltaTime)
        {
            _circle.anchoredPosition = from + (to - from) * (t / CIRCLE_MOVE_TIME);
            yield return null;
        }
        // Snaps to the end, since the loop stops before t reaches the full time.
        _circle.anchoredPosition = to;
        _canToggle = true;
    }

    /// <summary>
    /// The circle sits right when on, left when off.
    /// </summary>
    private Vector2 CirclePosition()
    {
        // Mirrors the current x across zero, so x = -40 when off becomes 40 when on; both ends
        // must sit symmetric around the anchor.
        return new Vector2(Mathf.Abs(_circle.anchoredPosition.x) * (_isOn ? 1f : -1f), _circle.anchoredPosition.y);
    }

    private void ToggleBar()
    {
        _bar.color = _isOn ? _onColor : _offColor;
        _onText.SetActive(_isOn);
        _offText.SetActive(!_isOn);
    }
}
