using UnityEngine;

/// <summary>
/// The healed special mesh of a Derma or Elect patient; the patient enables it when the special mesh shows.
/// </summary>
public class PatientMeshAnimSpecial : MonoBehaviour
{
}
