/*
 * Opens and closes one elevator door by playing the first and second clips of a child Animation.
 * It also calls the elevator when a player or moving actor enters its trigger while the car is on
 * another floor. Both coroutines wait one physics step and act only if the door is in the opposite
 * state, so a repeated call changes nothing.
 */
using UnityEngine;
using System.Collections;

public class ElevatorDoor : MonoBehaviour {
	
	public GameObject elevator;
	
	public bool playerInZone, activated, forced, closed;
	
	public int num_anims;
	
	public string[] animClipNames;
	
	Animation m_animation;
	
	Elevator controller;
	
	public int doorLevel;
	
	void Start () {
		
		controller = elevator.GetComponent<Elevator>();
		
		m_animation = GetComponentInChildren<Animation>();
		
		num_anims = m_animation.GetClipCount();
		
		animClipNames = new string[num_anims];
		
		int i = 0;
		
		// Clip names are stored in the Animation's enumeration order; index 0 is used for opening
		// and index 1 for closing.
		foreach(AnimationState clip in m_animation)
		{
			animClipNames[i] = clip.name;
			
			i ++;
		}
	
	}
	
	void OnTriggerEnter(Collider other){
		
		if(controller.powered && !activated)
		{
			if(other.gameObject.layer == (int)Layer.player || other.gameObject.layer == (int)Layer.MovingActor)
			{
				playerInZone = true;
				
				if(controller.curFloor != doorLevel)
				{
					// With two floors, activation sends the car to the other floor, which is this
					// door's level.
					controller.ActivateElevator();
				}else
				{
					StartCoroutine("OpenDoors");
				}
				
			}	
		}
			
	}
	
	void OnTriggerExit(Collider other){
		
		if(controller.powered && activated)
		{
			
			if(other.gameObject.layer == (int)Layer.player || other.gameObject.layer == (int)Layer.MovingActor)
			{
				// Doors stay shut while the car is moving.
				if(!controller.moveActivated )
				{
					playerInZone = false;
					
					StartCoroutine("CloseDoors");
				}
			}
			
			
		}
	}
	
	public IEnumerator OpenDoors(){
		
		yield return new WaitForFixedUpdate();
		
		if(closed){
			if(playerInZone || forced){
			
				if(!activated)
				{
					forced = false;
					activated = true;
					closed = false;
					
					//play animations
					m_animation.Play(animClipNames[0]);
				}
				
			}
		}
		
	}
	
	public IEnumerator CloseDoors(){
		
		yield return new WaitForFixedUpdate();
		
		if(!closed)
		{
			forced = false;
			activated = false;
			closed = true;
			
			//play animations
			m_animation.Play(animClipNames[1]);
			
		}else
		{
			StopCoroutine("CloseDoors");
		}
	}
}
