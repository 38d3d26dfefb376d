/// <summary>
/// Where a schizophrenia illness is treated. Other illnesses have none: their TargetType is 0.
/// </summary>
public enum Target
{
	Bed = 1,
	Ultra,
	MRI
}
