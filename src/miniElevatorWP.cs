/*
 * When the moving platform enters this floor trigger, it sets the mini elevator's curFloor and
 * ends the trip at once, without waiting for the distance check.
 */
using UnityEngine;

public class miniElevatorWP : MonoBehaviour {
	
	public int levelNumber;
	
	MiniElevator control;
	
	public GameObject platform;
	
	// Use this for initialization
	void Start () {
	
		control = GetComponentInParent<MiniElevator>();
		
		platform = transform.parent.FindChild("Platform").gameObject;
		
	}
	
	void OnTriggerEnter(Collider other){
		
		if(other.gameObject == platform && control.moveActivated)
		{
			control.curFloor = levelNumber;
			control.Completed();
		}
	
	}
}
