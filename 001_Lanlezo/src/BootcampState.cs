/// <summary>
/// The tutorial's steps, in order.
/// </summary>
public enum BootcampState
{
    PICTURE_SEQUENCE
}
