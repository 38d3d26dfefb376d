using UnityEngine;

public class PatientSkinPicker : MonoBehaviour
{
	/// <summary>
	/// Filled in the inspector and can be left empty, which leaves zero materials to choose from.
	/// </summary>
	[SerializeField]
	private Material[] _materials;

	/// <summary>
	/// Each patient number has its skin, in turn from the materials, on this model's renderers.
	/// </summary>
	public void PickSkin(int patientNum)
	{
		PickSkin(patientNum, transform);
	}

	public void PickSkin(int patientNum, Transform target)
	{
		if (_materials.Length == 0)
			return;
		foreach (Renderer renderer in target.GetComponentsInChildren<Renderer>(true))
			renderer.material = _materials[patientNum % _materials.Length];
	}
}
