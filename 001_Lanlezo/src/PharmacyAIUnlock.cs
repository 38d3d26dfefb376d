/*
 * Keeps an inspector-assigned reference to a PharmacyZone on this component.
 */
using UnityEngine;

public class PharmacyAIUnlock : MonoBehaviour
{
	[SerializeField]
	private PharmacyZone _pharmacyZone;
}
