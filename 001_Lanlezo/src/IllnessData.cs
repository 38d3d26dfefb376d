using UnityEngine;

/// <summary>
/// Each asset of this type is created from the Scriptables/IllnessData menu.
/// </summary>
[CreateAssetMenu(fileName = "IllnessData", menuName = "Scriptables/IllnessData")]
public class IllnessData : ScriptableObject
{
	public IllnessName Name;

	public IllnessType Type;

	public string Treatment;

	/// <summary>
	/// A free string; nothing ties it to the PoolID constants at compile time.
	/// </summary>
	public string PoolID;

	/// <summary>
	/// The drug a patient buys at the pharmacy after treatment; ZERO is none.
	/// </summary>
	public Number DrugType;

	/// <summary>
	/// A new illness of this kind, one for each patient.
	/// </summary>
	public Illness Illness => new Illness(this);
}
