// Stand-in for the Joystick Pack's on-screen Joystick: no touch handling, the host sets the stick (stand-in API: SetInput).
using UnityEngine;

public class Joystick : MonoBehaviour
{
    private Vector2 _input;

    public float Horizontal => _input.x;
    public float Vertical => _input.y;

    /// <summary>Stand-in API: the stick's position as a finger holding it gives, at most 1 long.</summary>
    public void SetInput(float horizontal, float vertical)
    {
        float length = Mathf.Max(1f, (float)System.Math.Sqrt(horizontal * horizontal + vertical * vertical));
        _input = new Vector2(horizontal / length, vertical / length);
    }
}
