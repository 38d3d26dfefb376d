/// <summary>
/// Fifteen movement states; Idle is zero, the default for unset fields.
/// </summary>
public enum MovementState
{
	Idle,
	RifleIdle,
	MeleeIdle,
	Falling,
	Walking,
	Running,
	Crouching,
	Crawling,
	Dashing,
	JetPacking,
	Jumping,
	Pushing,
	DoubleJumping,
	Attacking,
	FallingDownHole
}
