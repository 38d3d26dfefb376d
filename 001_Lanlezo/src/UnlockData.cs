/*
 * Asset holding an unlock's cost and progression point, plus the kinds of things that can be
 * unlocked.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "UnlockData", menuName = "Scriptables/UnlockData")]
public class UnlockData : ScriptableObject
{
    public int Cost;
    public int ProgressionPoint;
}

public enum UnlockType
{
    Table, Merch, Stage, BallotTable, Reception, HR, Player, Gate
}
