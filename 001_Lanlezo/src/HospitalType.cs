/// <summary>
/// The kind of hospital a level is; ReceptionZone treats an ASIA hospital's first check-in apart.
/// </summary>
public enum HospitalType
{
    NORMAL,
    ASIA
}
