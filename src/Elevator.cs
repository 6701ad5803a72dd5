/*
 * Moves an elevator box between two child floor points. Activation, either automatic when a
 * character stands inside or from a door trigger, picks the other floor as the target and closes
 * the current floor's door. FixedUpdate then eases the box there through its rigidbody, and
 * LateUpdate calls Completed once it has settled, which opens the door at curFloor. The floor
 * waypoint triggers write curFloor as the box reaches them, and transportComplete blocks automatic
 * repeats until the rider leaves.
 */
using UnityEngine;

public class Elevator : MonoBehaviour {
	
	Transform elevatorBox, floor1, floor2;
	
	public Transform floor1Light, floor2Light;
	
	public bool automatic, powered, moveActivated;
	
	public bool manual;
	
	public bool characterInElevator, characterIsPlayer, transportComplete;
	
	public float speed, distance, acceleration, origSpeed, timer;
	
	public int curFloor;
	
	Vector3 targetFloor, dir;
	
	Rigidbody boxRigi;
	
	SoundManager m_SoundManager;
	
	objectTest platformControl;
	
	bool soundPlayed;
	
	Animation floor1LightAnim, floor2LightAnim, flooranim;
	
	public ElevatorDoor[] elevatorDoors;
	
	void Awake(){
		
		elevatorBox = transform.FindChild("Elevatorbox");
		
		boxRigi = elevatorBox.GetComponent<Rigidbody>();
		
		floor1 = transform.FindChild("Floor1");
	
		floor2 = transform.FindChild("Floor2");
		
		targetFloor = floor1.transform.position;
		
		m_SoundManager = GetComponent<SoundManager>();
		
		floor1LightAnim = floor1Light.GetComponent<Animation>();
		
		floor2LightAnim = floor2Light.GetComponent<Animation>();
		
		flooranim = elevatorBox.GetComponentInChildren<Animation>();
		
		
	}
	
	void Start(){
		
		if(!powered){
			
			floor1LightAnim.Play("DoorlightBlack");
			
			floor2LightAnim.Play("DoorlightBlack");
			
		}else
		{
			if(curFloor == 1)
			{
				floor1LightAnim.Play("DoorlightGreen");
			}
			
			if(curFloor == 2)
			{
				floor2LightAnim.Play("DoorlightGreen");
			}
			if( flooranim != null )
            	flooranim.Play("ElevatorFloor_PowerOn");
			
		}
	}
	
	void Update()
	{
		if( powered && automatic && characterInElevator && !moveActivated && !transportComplete )
		{
			ActivateElevator();
		}
		
		if(moveActivated)
		{
			// timer counts seconds since the trip started and is reset in Completed.
			timer += Time.deltaTime;
		}
	}

	void LateUpdate()
	{
		// distance still holds the value from the last arrival until FixedUpdate recomputes it, so
		// the one-second timer keeps a trip from completing right after it starts.
		if( powered && moveActivated && !transportComplete && distance < .05f && timer > 1) {
			Completed();
		}
	}

	void FixedUpdate(){
		//animation manager and sound
		
		if(powered && moveActivated){
			if(!soundPlayed)
			{
				m_SoundManager.StopAll();
				m_SoundManager.PlayByID(0);
				m_SoundManager.PlayByID(1);
				soundPlayed = true;
			}
			
			distance = Vector3.Distance(targetFloor , boxRigi.transform.position);
			
			if(distance < 3)
			{
				// Within 3 units of the target, acceleration falls by 3 per second and speed
				// floors at 0.3. Further away it rises by 4 per second, with speed kept between
				// 0.5 and origSpeed. With origSpeed 5 and a 0.02 s step, acceleration gains 0.08
				// per step and reaches 5 after about 63 steps.
				speed = Mathf.Clamp(acceleration, 0.3f, origSpeed);
				acceleration -= Time.fixedDeltaTime*3;
			}else
			{
				acceleration = Mathf.Clamp(acceleration, 0, origSpeed);
				acceleration += Time.fixedDeltaTime*4;
				speed = Mathf.Clamp(acceleration, 0.5f, origSpeed);
			}
			
			dir = (targetFloor - boxRigi.transform.position).normalized;
	
			boxRigi.MovePosition(boxRigi.position + dir * speed * Time.fixedDeltaTime);
				
	
		}
	}
	
	
	public void ActivateElevator()
	{
		
		
		// If curFloor is neither 1 nor 2, the target stays as it was but the move still starts.
		if(curFloor == 1)
			{
				targetFloor = floor2.transform.position;
				if(characterInElevator)
				{
					elevatorDoors[0].forced = true;
					elevatorDoors[0].StartCoroutine("CloseDoors");
				}
				if(floor1Light != null)
				{
					floor1LightAnim.Play("DoorlightRed");
				}
			}
			if(curFloor == 2)
			{
				targetFloor = floor1.transform.position;		
				if(characterInElevator)
				{
					elevatorDoors[1].forced = true;
					elevatorDoors[1].StartCoroutine("CloseDoors");
				}
				if(floor2Light != null)
				{
					floor2LightAnim.Play("DoorlightRed");
				}
				
			}
			moveActivated = true;
	}
	
	void Completed()
	{
		//turn off animation, sound and open doors
			
		moveActivated = false;
		
		m_SoundManager.StopAll();
		m_SoundManager.PlayByID(2);
		
		soundPlayed = false;
		
		timer = 0;
		
		//open door
			
			if(curFloor == 1)
			{
				// The floor waypoint has already updated curFloor when the box arrives, so this
				// opens the destination door.
				floor1LightAnim.Play("DoorlightGreen");
				elevatorDoors[0].StartCoroutine("OpenDoors");
			}
			
			if(curFloor == 2)
			{
				floor2LightAnim.Play("DoorlightGreen");
				elevatorDoors[1].StartCoroutine("OpenDoors");
			}
			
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
		
		m_SoundManager.StopAll();
		m_SoundManager.PlayByID(3);
		if( flooranim != null )
        	flooranim.Play("ElevatorFloor_PowerOn");
		
		if(curFloor == 1)
		{
			floor1LightAnim.Play("DoorlightGreen");
			floor2LightAnim.Play("DoorlightRed");
		}else
		{
			floor1LightAnim.Play("DoorlightRed");
			floor2LightAnim.Play("DoorlightGreen");
		}
	}
}
