using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapZone : Zone {
	//
	// bool handler
	//
	private float _timer;
	private float MAX_TIME = 0.1f;
	private bool _canOpenMap;

	//
	// overridden method
	//
	private void Start(){
		StartCoroutine(ReturnControl());
	}

	protected override bool CheckZoneCondition(){
		return _isPlayerHere;
	}

	protected override void ProcessZone(){
		var mapHandler = MapHandler.Instance;
		// The map opens only once _canOpenMap is set, which ReturnControl does after _timer
		// reaches MAX_TIME.
		if(_isPlayerHere && !mapHandler.IsOnMap && _canOpenMap){ 
			mapHandler.OpenMapWithButton();
			// The map opens once a visit, and the zone shows off until PlayerLeavesZone turns it
			// back on and hands control back.
			_canOpenMap = false;
			DisableZone();
		}
	}

	protected override void PlayerLeavesZone(){
		EnableZone();
		StartCoroutine(ReturnControl());
	}
	
	//
	// Specialized method
	//
	private IEnumerator ReturnControl(){
		while(_timer < MAX_TIME){
			_timer += Time.deltaTime;
			yield return null;
		}

		// Finish up
		_canOpenMap = true; // Always put at the last line of code.
	}
}
