using UnityEngine;

[CreateAssetMenu(fileName = "LevelPatientData", menuName = "Scriptables/LevelPatientData")]
public class LevelPatientData : ScriptableObject
{
    public IllnessData[] Basic;
    public IllnessData[] ER;
    public IllnessData[] Surgery;

    /// <summary>
    /// The index is not checked. An index outside the array throws.
    /// </summary>
    public Illness GetBasicIllness(int index)
    {
        return Basic[index].Illness;
    }

    public Illness GetERIllness(int index)
    {
        return ER[index].Illness;
    }
    
    public Illness GetSurgeryIllness(int index)
    {
        return Surgery[index].Illness;
    }
}
