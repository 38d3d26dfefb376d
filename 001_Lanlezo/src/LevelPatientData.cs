using UnityEngine;

[CreateAssetMenu(fileName = "LevelPatientData", menuName = "Scriptables/LevelPatientData")]
public class LevelPatientData : ScriptableObject
{
    public IllnessData[] Basic;
    public IllnessData[] ER;
    public IllnessData[] Surgery;

    /// <summary>
    /// Percent chances: a patient goes to surgery (when enabled); of the basic illnesses, the first
    /// and the second (the rest is the third); of the surgeries, the first.
    /// </summary>
    public int PatientSpawnChanceForSurgery;
    public int PatientSpawnChanceForFirstIllness;
    public int PatientSpawnChanceForSecondIllness;
    public int PatientSpawnChanceForFirstSurgery;
    public GameObject PatientPrefab;
    public Transform[] SpawnPoints;
    public int AmountOfPatientsAtStart;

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
