/*
 * Tracks whether the player is on the mini elevator platform; leaving calls ReUsable so an
 * automatic elevator can carry the player again.
 */
using UnityEngine;

public class MiniElevatorTrigger : MonoBehaviour {
	
	MiniElevator controller;
	
	// Use this for initialization
	void Awake () {
		controller = GetComponentInParent<MiniElevator>();
	}
	
	void OnTriggerEnter(Collider other){
		if(other.gameObject == RefCollection.player){			
			controller.characterInElevator = true;
			
			controller.characterIsPlayer = true;
			
		}
	}
	
	void OnTriggerExit(Collider other){
		if(other.gameObject == RefCollection.player){
			controller.characterInElevator = false;
			
			controller.characterIsPlayer = false;
			
			controller.ReUsable();
		}
	}
}
