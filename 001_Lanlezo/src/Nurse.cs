/// <summary>
/// The nurses other nurses find by role.
/// </summary>
public static class Nurse
{
    public static NurseMedControl MedNurse => UnityEngine.Object.FindObjectOfType<NurseMedControl>();
}
