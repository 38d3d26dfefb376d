/*
 * Kinds of upgrade that can be bought: speed, treatment speed, employ and profit.
 */
using UnityEngine;

public enum UpgradeType
{
    Speed,
    TreatmentSpeed,
    Employ,
    Profit
}
