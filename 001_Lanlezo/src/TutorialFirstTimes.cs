/// <summary>
/// The tutorial's one-time moments already reported: the first check-in at the reception and the
/// first patient treated.
/// </summary>
public class TutorialFirstTimes : Singleton<TutorialFirstTimes>
{
    public bool checkInTime;
    public bool treatedFirstTime;
}
