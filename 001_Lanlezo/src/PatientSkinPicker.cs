using UnityEngine;

public class PatientSkinPicker : MonoBehaviour
{
	/// <summary>
	/// Filled in the inspector and can be left empty, which leaves zero materials to choose from.
	/// </summary>
	[SerializeField]
	private Material[] _materials;
}
