/*
 * Int price lists per upgrade kind: speed and treatment speed for both player and staff, plus
 * staff employ.
 */
using UnityEngine;

[System.Serializable]
public class UpgradePriceData
{
    public ScriptableListInt spdPrice;
    public ScriptableListInt treatmentSpeedPrice;
    public ScriptableListInt spdPriceStaff;
    public ScriptableListInt treatmentSpeedPriceStaff;
    public ScriptableListInt employPriceStaff;
}
