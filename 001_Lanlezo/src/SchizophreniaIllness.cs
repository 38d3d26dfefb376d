/// <summary>
/// An illness of the schizophrenia ward: it is treated at a target (a bed row, ultrasound or MRI) and Arg picks the
/// spot there.
/// </summary>
public class SchizophreniaIllness : Illness
{
	public int Arg { get; private set; }

	public SchizophreniaIllness(IllnessType type, Target targetType, int arg) : base(type, targetType)
	{
		Arg = arg;
	}
}
