/*
 * Serializable option holding a float income, an integer price and an icon sprite.
 */
using System;
using UnityEngine;

[Serializable]
public class OptionData
{
	public float income;

	public int price;

	public Sprite icon;
}
