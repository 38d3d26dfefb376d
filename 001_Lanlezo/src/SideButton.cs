/*
 * Gives UI buttons three camera moves: to a critical patient, to the medicine shelves, or to a
 * navigation view.
 */
using UnityEngine;

public class SideButton : MonoBehaviour
{
    public void MoveCamCriticalPatient()
    {
        AlertManager.Instance.MoveCamToCritPatient();
    }

    public void MoveCamMedShelves()
    {
        AlertManager.Instance.MoveCamToMedShelf();
    }

    public void MoveCamNavi()
    {
        ZoneManager.Instance.NaviCam();
    }
}
