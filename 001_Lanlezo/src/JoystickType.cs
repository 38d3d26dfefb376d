/// <summary>
/// Three joystick modes; Fixed is zero, the default for unset fields.
/// </summary>
public enum JoystickType
{
	Fixed,
	Floating,
	Dynamic
}
