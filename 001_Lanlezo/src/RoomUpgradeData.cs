/*
 * Serializable holder for a list of UpgradeLevelData entries.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class RoomUpgradeData
{
	public List<UpgradeLevelData> listLevels;
}
