/// <summary>
/// One string constant, its value the constant's name in PascalCase.
/// </summary>
public class SOName
{
	public const string LIST_AI_BRAIN = "ListAIBrain";
}
