using UnityEngine;

/// <summary>
/// Whether the nurse follows the joystick's moves (off while she carries a bed).
/// </summary>
public class MoveableControl : MonoBehaviour
{
    public bool FollowsJoystick = true;

    public void OnJoystickEvent(bool follow) => FollowsJoystick = follow;
}
