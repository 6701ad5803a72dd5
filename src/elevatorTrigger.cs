/*
 * Flags the parent elevator as occupied by the player while a player-layer object is inside this
 * trigger. Leaving also calls ReUsable so automatic trips can run again.
 */
using UnityEngine;

public class elevatorTrigger : MonoBehaviour {
	
	Elevator controller;
	// Use this for initialization
	void Awake () {
		controller = GetComponentInParent<Elevator>();
	}
	
	void OnTriggerEnter(Collider other){
		if(other.gameObject.layer == (int)Layer.player ){
			controller.characterInElevator = true;
		
			if(other.gameObject.layer == (int)Layer.player)
			{
				controller.characterIsPlayer = true;
			}
		}
	}
	
	void OnTriggerExit(Collider other){
		if(other.gameObject.layer == (int)Layer.player){
			controller.characterInElevator = false;
			controller.ReUsable();
			if(other.gameObject.layer == (int)Layer.player)
			{
				controller.characterIsPlayer = false;
			}
		}
	}
}
