/*
 * Per-level float lists for speed and treatment speed, kept separately for player and staff, plus
 * an int list for staff employ.
 */
using UnityEngine;

[System.Serializable]
public class UpgradeData
{
    public ScriptableListFloat lvSpeedData;
    public ScriptableListFloat lvTreatmentSpeedData;
    public ScriptableListFloat lvSpeedDataStaff;
    public ScriptableListFloat lvTreatmentSpeedDataStaff;
    public ScriptableListInt   lvEmployDataStaff;
}
