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
	protected override void ProcessZone(){
		var mapHandler = ComponentHolder.Instance.GetComponent<MapHandler>();
		// The map opens only once _canOpenMap is set, which ReturnControl does after _timer
		// reaches MAX_TIME.
		if(_playerIsInZone && !mapHandler.IsOnMap && _canOpenMap){ 
			mapHandler.OpenMapWithButton();
			// Disabling the zone stops the map reopening every frame. PlayerLeavesZone turns it
			// back on.
			UnityAction(DisableZone);
		}
	}

	protected override void PlayerLeavesZone(){
		UnityAction(EnableZone);			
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
