/*
 * Asset of integer money settings, with Basic and ER amounts each given as separate minimum and
 * maximum fields.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "MoneyData", menuName = "Scriptables/MoneyData")]
public class MoneyData : ScriptableObject
{
	public int PerBill;

	public int Reception;

	public int Basic_Min;

	public int Basic_Max;

	public int ER_Min;

	public int ER_Max;

	public int StartMoney;

	public int PharmacyMoney;
}
