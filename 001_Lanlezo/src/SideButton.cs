using UnityEngine;

public class SideButton : MonoBehaviour
{
    /// <summary>
    /// Public and parameterless so a Button OnClick event can call it from the Inspector.
    /// </summary>
    public void MoveCamCriticalPatient()
    {
    }

    public void MoveCamMedShelves()
    {
    }

    public void MoveCamNavi()
    {
    }
}
