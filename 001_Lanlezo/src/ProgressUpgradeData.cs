/*
 * Groups five IntVariable level references: speed and treatment speed, each also for staff, plus
 * employ staff.
 */
using System;
using Obvious.Soap;

[Serializable]
public class ProgressUpgradeData
{
	public IntVariable curLvSpeed;

	public IntVariable curLvTreatmentSpeed;

	public IntVariable curLvSpeedStaff;

	public IntVariable curLvTreatmentSpeedStaff;

	public IntVariable curLvEmployStaff;
}
