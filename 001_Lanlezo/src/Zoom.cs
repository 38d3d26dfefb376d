using UnityEngine;

/// <summary>
/// Pulses its object's scale, 1 to 1.1 and back each second, while _canZoom is on, to draw the eye
/// to a button; otherwise keeps it at normal size.
/// </summary>
public class Zoom : MonoBehaviour
{
    public bool _canZoom;

    private void Update()
    {
        float pulse = _canZoom ? 0.1f * Mathf.Abs(2f * (Time.time % 1f) - 1f) : 0f;
        transform.localScale = Vector3.one * (1f + pulse);
    }
}
