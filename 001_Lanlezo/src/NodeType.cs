/// <summary>
/// Three node kinds; MoveSpeed is zero, the default for unset fields.
/// </summary>
public enum NodeType
{
	MoveSpeed,
	TreatmentSpeed,
	Income
}
