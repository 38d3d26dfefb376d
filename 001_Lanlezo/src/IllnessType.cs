/// <summary>
/// Fourteen illness categories; Pain is zero, the default for unset fields.
/// </summary>
public enum IllnessType
{
	Pain,
	ER,
	Surgery,
	Stuck,
	Brain,
	Lung,
	Rash,
	Broken,
	Skele,
	Brite,
	Cure,
	Save,
	Sick,
	Tooth
}
