/*
 * Drives a small platform between two child floor points and turns a wheel as it moves. A trip
 * starts through ActivateElevator, called from triggers, a collision or PowerOn. Calling it again
 * mid-trip reverses the target, which MiniElevatorCheck uses to back away from something
 * underneath. Arrival is detected either here, by distance and time, or by a floor waypoint
 * calling Completed.
 */
using UnityEngine;

public class MiniElevator : MonoBehaviour {
	
	public bool automatic, powered, moveActivated;
	public bool manual;
	public bool characterInElevator, characterIsPlayer, transportComplete;
	
	public bool goingUp, switched;
	public int curFloor;
	public float speed, rotateSpeed, distance, acceleration, origSpeed, timer;
	
	Rigidbody rigi;
	
	Transform floor1, floor2, platform, wheel;
	
	public Vector3 targetFloor, dir;
	
	bool soundPlayed;
	
	objectTest platformControl;
	
	public SoundManager sManager;
	public AudioSource StartSound, EndSound, MoveSound;
	
	
	void Awake(){
		
		platform = transform.FindChild("Platform");
		wheel = transform.FindChild("Platform/mini_elevator/Wheel");
		floor1 = transform.FindChild("floor1");
		floor2 = transform.FindChild("floor2");
		targetFloor = floor2.transform.position;
			
		rigi = platform.GetComponent<Rigidbody>();
		
		sManager = GetComponent<SoundManager>();
		
	}
	
	
	public void ActivateElevator()
	{
		
		if(moveActivated)
		{
			// Mid-trip, the target flips to whichever floor it is not heading for, regardless of
			// curFloor.
			if(targetFloor == floor1.transform.position)
			{
				targetFloor = floor2.transform.position;
				goingUp = true;
			}
			else
			{
				targetFloor = floor1.transform.position;
				goingUp = false;
			}
			
			
			if(switched) sManager.Play(EndSound.clip.name);
		}
		else
		{
			if(curFloor == 1)
			{
				targetFloor = floor2.transform.position;
				goingUp = true;
			}
			if(curFloor == 2)
			{
				targetFloor = floor1.transform.position;		
				goingUp = false;
			}
			moveActivated = true;
		}
		
	}
	
	void FixedUpdate(){
		
		if(automatic && powered && characterInElevator && !moveActivated && !transportComplete)
		{
			ActivateElevator();
		}
		
		//count time since the move started
		if(moveActivated)
		{
			// Inside FixedUpdate, Time.deltaTime returns the fixed step, so this counts seconds of
			// the trip.
			timer += Time.deltaTime;
		}
		
		if(powered && moveActivated){
			if(sManager != null && !soundPlayed)
			{
				sManager.StopAll();
				
				sManager.Play(StartSound.clip.name);
				sManager.Play(MoveSound.clip.name);
				soundPlayed = true;
			}
			
			distance = Vector3.Distance(targetFloor , rigi.transform.position);
			
			if(distance < 1.5f)
			{
				speed = Mathf.Clamp(acceleration, 0.3f, origSpeed);
				acceleration -= Time.fixedDeltaTime*3;
			}else
			{
				// Same easing as the large elevator, but braking starts within 1.5 units.
				acceleration = Mathf.Clamp(acceleration, 0, origSpeed);
				acceleration += Time.fixedDeltaTime*4;
				speed = Mathf.Clamp(acceleration, 0.5f, origSpeed);
			}
			
			// The wheel turns at 125 times speed in degrees per second, signed by direction: speed
			// 2 going down gives -250.
			if(goingUp)
			{
				rotateSpeed = speed;
			}else
			{
				rotateSpeed = -speed;
			}
			
			dir = (targetFloor - rigi.transform.position).normalized;
	
			rigi.MovePosition(rigi.position + dir * speed * Time.fixedDeltaTime);
			
			//wheel rotation
			wheel.transform.Rotate(new Vector3(0,0,(rotateSpeed*125)*Time.fixedDeltaTime));
			
			
			//if it has reached the target floor it is done
			if(distance < .05f && timer > 1){
				Completed();
			}
		}
		
	}
	
	public void Completed()
	{
		//stop moving and switch the sounds
			
		moveActivated = false;
		
		
		
		// acceleration is reset so the next trip ramps up from zero.
		acceleration = 0;
		
		soundPlayed = false;
		
		switched = false;
		
		if(sManager != null)
		{
			sManager.Stop(MoveSound.clip.name);
			sManager.Play(EndSound.clip.name);
		}
		
		timer = 0;
		distance = 0;
			
		if(characterIsPlayer)
		{
			transportComplete = true;
		}
		
		
	}
	
	public void ReUsable()
	{
		
		transportComplete = false;
		
	}
	
	public void PowerOn()
	{
		powered = true;
		
		// Powering on starts a trip at once.
		ActivateElevator();
		
	}
}
