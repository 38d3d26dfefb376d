/*
 * Price of one upgrade level and the list of options it offers.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class UpgradeLevelData
{
    public int price;
    public List<OptionData> listOptions;
}
