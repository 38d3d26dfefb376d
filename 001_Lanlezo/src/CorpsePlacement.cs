using UnityEngine;

/// <summary>
/// On an ER bed: the body lying on it and where the corpse cleaner lays it to carry it away.
/// </summary>
public class CorpsePlacement : MonoBehaviour
{
    [SerializeField] private Transform _corpsePosition;

    public PatientControl Corpse => GetComponent<BedER>().CurrentPatient;
    public Transform CorpsePosition => _corpsePosition;

    public void SwitchCorpseMesh(Transform corpse)
    {
        corpse.GetComponent<PatientER>().TurnToBodyBag();
    }
}
