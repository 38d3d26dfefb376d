/*
 * Holds an inspector-set zone number, exposed read-only, and a star-level text reference.
 */
using UnityEngine;
using TMPro;

public class LockedZone : MonoBehaviour {
	[SerializeField]
	private int _zoneNumber;
	public int ZoneNumber{
		get => _zoneNumber;
	}

	[SerializeField]
	private TextMeshProUGUI _starLevelText;

	private void Awake(){
	}
}
