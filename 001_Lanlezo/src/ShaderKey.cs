/*
 * Shader property IDs, cached once so materials can set these properties without passing strings.
 */
using UnityEngine;

public class ShaderKey
{
    public static readonly int Transparent = Shader.PropertyToID("_Transparent");
    public static readonly int Emission_Strenght = Shader.PropertyToID("_Emission_Strenght");
    public static readonly int FillPercentage = Shader.PropertyToID("_FillPercentage");
}
