/*
 * Calls a powered, automatic mini elevator to this trigger's level when the player enters and the
 * platform is idle elsewhere.
 */
using UnityEngine;

public class MiniTrigger : MonoBehaviour {
	
	public int triggerLevel;
	MiniElevator controller;
	// Use this for initialization
	void Start () {
		controller = GetComponentInParent<MiniElevator>();
	}
	
	void OnTriggerEnter(Collider other){
		if(controller.powered && controller.automatic){
			
			if(other.gameObject.layer == (int)Layer.player){
				if(controller.curFloor != triggerLevel && !controller.moveActivated)
					controller.ActivateElevator();
			}
		}
	}
}
