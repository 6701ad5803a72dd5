/*
 * Marks one floor of the parent elevator. When the elevator box enters this trigger, curFloor
 * becomes this level, which activation and Completed use to choose targets and doors.
 */
using UnityEngine;

public class elevatorWP : MonoBehaviour {
	
	public int levelNumber;
	
	Elevator control;
	
	public GameObject elevatorObject; 
	
	// Use this for initialization
	void Start () {
	
		control = GetComponentInParent<Elevator>();
		
		elevatorObject = transform.parent.FindChild("Elevatorbox").gameObject;
	}
	
	void OnTriggerEnter(Collider other){
		
		if(other.gameObject == elevatorObject)
		{
			control.curFloor = levelNumber;
		}
	
	}
}
