using UnityEngine;
using System.Collections;

/// <summary>
/// Turns mouse or touch into move targets, tap, hold and release flags; with two fingers the second
/// finger uses the fields ending in 2.
/// </summary>
public class InputManager : MonoBehaviour {
	public bool TouchTap;		//Button was tapped, false after standard controll resets
	public bool TouchTap2;		//Second button was tapped, something only nessesary in multitouch while second finger is on screen
	public bool TouchHold;		//Something is being held in specail cases
	public bool TouchHold2;		//Second button is being held
	public bool TouchBegin;		//Someone started touching screen
	public bool TouchBegin2;	//Second touching
	public bool TouchStop;		//Someone stopped touching screen and touch release has not ended
	public bool TouchStop2;		//Second touch has been released

	public bool InputPrevented;	//Set to true when input should be entirely prevented, rather than returning a vector
	public bool touchControls;	//Enables additional controll mehtods with adjustments
	public bool hackingInProgress;	//Used to set controls for the specific use case of hacking
	public bool multiTouchOn;
	public float holdTimer;
	public float holdTimer2;
	public float holdLimit;

	public Vector3 clickTarget;		// Requested move target for players mover
	public Vector3 clickTarget2;	// Second requested target
	public Vector3 touchPos;		// Current position at intital touch begin		
	public Vector3 touchPos2;		// Second touch position at touch begin
	public Vector3 joystickStartPos;	// Position at touch start
	public Vector3 joystickStartPos2;	// Second position at touch start
	public Vector3 joystickCurrentPosition;	// Current position off of joystick center
	public Vector3 joystickCurrentPosition2;	// Second position of second touch off joystick
	public Vector3 nullVectorPoint;		// Void point used if no point is returned by ray

	public GameObject targetObject;	// Specific target is nessesary for long click situations etc
	public GameObject targetObject2;// Second target object
	/// <summary>
	/// Chosen each frame from normalMask1 or normalMask2 depending on whether the gravgun is in
	/// use.
	/// </summary>
	private int layerMask;			// Mask preventing z from snapping into ray
	private int i;					// iterative used for touchcount
	private int specialMask;		// Another normal mask that include special obstacles like glass walls
	private int normalMask1;		// Normal 1 for after gun has been used
	private int normalMask2;		// Normal 2 for the beginning of the game
	private int hitInt;				// Integer from raycast used to determin icon visibility

	public GameObject cam;			// Camera of the game
	public GameObject hitCollider;	// Refernce to hitcollider of the ray
	public GameObject hitCollider2;	// Second collider
	private GravGun gravGun;		// Reference to gravgun object
	public Ray ray;					// Ray used for most raycasts
	public Ray ray2;				// Second ray
	private RaycastHit hit;			// The hit resulting from raycast if there is a collision present

	public Vector3 emptyVector;		// Position in world created by ray with empty return
	public Vector3 anotherNullpoint;// Another empty point from emptyvector
	private float distance;			// Distance between player and targeted point of ray

	[Header("This is the radius of the joystick in pixels:")]
	public float joystickMaxRange;


	// Use this for initialization
	void Awake () {
		// Base radius, doubled on phones and then scaled by resolution; for example a multiplier
		// of 1.5 on a phone gives 100 * 2 * 1.5 = 300 pixels.
		joystickMaxRange = 100;

		// RefCollection must already hold these references when Awake runs, or later calls fail on
		// null.
		gravGun = RefCollection.gravgunScript;
		cam = RefCollection.cam;

		//Reference to specific layermask
		specialMask = -2101094421; 
		// ClearTarget runs once a second, starting one second after Awake, independent of input
		// frames.
		InvokeRepeating("ClearTarget", 1f, 1f);

		float multiplier = RefCollection.deviceInfo.ResolutionMultiplier;
		if(RefCollection.deviceInfo.PhoneDevice){
			joystickMaxRange = joystickMaxRange *2;
		}
			joystickMaxRange = joystickMaxRange *multiplier;




		normalMask1 = -2101086229;
		normalMask2 = -1836874005;
	}
	
	// Main is structured around a lot of if-statements. First off there is an if statement for wether or not input should be prevented at all,
	// this rarely happens and is only used for completly forced cutscenes and such. From then on there is a statement separating touch controls 
	// from mouse and computer controlls, being different because I have to compensate.
	// The internal structure for both is basicly the same, I use a number of different ifs to note wether or notsomething is being pressed, with
	// corresponding Booleans counting for someon touching the screen and someone releasing their touch. Touch controls have to use variables to 
	// note exactly what finger is moving since we do not actually get a full array of all fingers, in strange situations you would switch fingers this 
	// was used to prevent you from accidently detecting that someone had stopped their touch when it was instead a new toutch beginning.
	void Update () {
		// When InputPrevented is set, no flags or targets are updated, so the old values stay as
		// they were.
		if(! InputPrevented){
		//Here starts the mouse controlls
		if(! touchControls){
			if (Input.GetMouseButton(0)) {		// While mouse is being held down, normal update timers, set vectors and rays to track cursor
				// The hold flag only turns on once the button has been down longer than holdLimit;
				// a release before that counts as a tap.
				holdTimer += Time.deltaTime;
				if(holdTimer> holdLimit){
					TouchHold = true;
					joystickCurrentPosition = Input.mousePosition;
					targetObject = hitCollider;				//Set targetobject to current collider for getting near object movement controll due to that annoying physics limitation
					}
				if(gravGun.gunInUse){						// Use specific layermasks based on wether or not gravgun hasn't been used yet.
					layerMask = normalMask1;
				}else{
					layerMask = normalMask2;
					}
				ray = Camera.main.ScreenPointToRay(Input.mousePosition);	// Ray used to raycast for games collider layer
				distance = Vector3.Distance(Camera.main.transform.position,	// Distance is then used to set another Empty point which can't hit any
					RefCollection.player.transform.position);				// colliders between player and input point
				// ray2 is aimed from the camera along the click direction, so its point at the
				// camera to player distance gives a fallback target when nothing is hit.
				ray2 = new Ray(Camera.main.transform.position,
				    ray.direction.normalized*distance);
				emptyVector = ray.GetPoint(distance);
				nullVectorPoint = ray2.GetPoint(distance);
				// Fallback point flattened to the player's height.
				anotherNullpoint = new Vector3(nullVectorPoint.x,RefCollection.player.transform.position.y,nullVectorPoint.z);
				if(Physics.Raycast(cam.transform.position,ray.direction,out hit, Mathf.Infinity, layerMask)){
					hitInt = hit.collider.gameObject.layer;					//This just note the integer for the hit collider
					touchPos = hit.point;
					// Layer 28 hits are replaced by a second cast with specialMask, while
					// hitCollider becomes the parent of the hit object.
					if(hit.collider.gameObject.layer != 28){				//If hit object doesn't belong to the snappable layer then set a new vector, otherwise 
						clickTarget = hit.point;							//find an alternative point by raycasting for a new point until reaching something appropriate
						hitCollider = hit.collider.gameObject;				// Convenient because it's only used upon important interactions
					}else{
						// Requires the layer 28 object to have a parent, else this throws.
						hitCollider = hit.collider.transform.parent.gameObject;
						if(Physics.Raycast(cam.transform.position,ray.direction,out hit, Mathf.Infinity,specialMask)){
							clickTarget = hit.point;
						}
					}
					// Setting holdTimer to holdLimit makes the release skip the tap branch and
					// makes a hold fire only once the timer rises above the limit.
					if(! gravGun.gunInUse && !RefCollection.pMover.moving && !gravGun.pointertrigger){		// Then, while nothings going on which requires something else, 
						if(hitInt == 12				// Give up on this and go to instant release if the project wants some
						|| hitInt == 14				// icon on the screen, which is already confirmed by the fact that gravgun isn't in use.
						|| hitInt == 15
						|| hitInt == 22
						|| hitInt == 23
						|| hitInt == 30
						|| hitInt == 31){
						holdTimer = holdLimit;
					}
						
					}
				}else{
					// With no hit, the flat fallback point becomes the move target.
					clickTarget = nullVectorPoint;		// Here instead if you didn't really hit anything and so if you're holding space outside the map you
					if(! gravGun.gunInUse && !RefCollection.pMover.moving && !gravGun.pointertrigger){
						holdTimer = holdLimit;
					}
				}
			}
			// Tap is decided on release by comparing the hold time, so taps and holds never both
			// fire for one press.
			if (Input.GetMouseButtonUp(0)) {		// if mouse button is released
				TouchStop = true;		// set these values to true
				if(holdTimer< holdLimit){
					TouchTap = true;		// Note that a quick press is literally what it is, it defaults to a tap when releases so a special
					if(hitCollider != null){	// use is nessesary
						if(hitCollider.gameObject.layer == 17
							&& !gravGun.gunInUse){
							targetObject = hitCollider.gameObject;
						}
						// Layer 10 targets the parent, so that object must have one.
						if(hitCollider.layer == 10){
							targetObject = hitCollider.transform.parent.gameObject;
						}
						if(hitCollider.layer == 8){
							targetObject = RefCollection.player;
						}
					}
				}
				TouchHold = false;
				holdTimer = 0; 
				// Flags are cleared a few frames later by Default rather than here, so other
				// scripts can still read this frame's release.
				StartCoroutine("Default");			// This coroutine turns off the bools, it's actualy borrowed fromthe keyboard for which it is
			}										// a bit more sensible.
			// Start position for the virtual joystick, compared against joystickCurrentPosition
			// elsewhere.
			if (Input.GetMouseButtonDown(0)){
				joystickStartPos = Input.mousePosition;
				TouchBegin = true;						// For future joystick reference the initial position is stored
			}
		}else if (multiTouchOn){						// This section is for touchscreen devices, it follows the same structure but am forced into arrays
													// for most the things, for ex my timer is counting for both fingers even though only another finger
			for (i =0;i<Input.touchCount;i++){			// is where I use it, and all my raycasts and status conformations have to track different fingers.
				if(Input.GetTouch(i).phase == TouchPhase.Began){
					// Only the first finger sets TouchBegin; a second finger only records its
					// start position.
					if(i == 0){
						TouchBegin = true;
						joystickStartPos = Input.GetTouch(i).position;
					}else{
						joystickStartPos2 = Input.GetTouch(i).position;
					}
					if(gravGun.gunInUse){						// Use specific layermasks based on wether or not gravgun hasn't been used yet.
						layerMask = normalMask1;
					}else{
						layerMask = normalMask2;
					}
					ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);		// Ray used to raycast for games collider layer
					distance = Vector3.Distance(Camera.main.transform.position,		// Distance is then used to set another Empty point which can't hit any
						RefCollection.player.transform.position);					// colliders between player and input point
					ray2 = new Ray(Camera.main.transform.position,
						ray.direction.normalized*distance);
					emptyVector = ray.GetPoint(distance);
					nullVectorPoint = ray2.GetPoint(distance);
					anotherNullpoint = new Vector3(nullVectorPoint.x,RefCollection.player.transform.position.y,nullVectorPoint.z);
					if(Physics.Raycast(cam.transform.position,ray.direction,out hit, Mathf.Infinity, layerMask)){
						hitInt = hit.collider.gameObject.layer;							// This just note the integer for the hit collider
						if(i == 0){
							if(hit.collider.gameObject.layer != 28){						// If hit object doesn't belong to the snappable layer then set a new 
								clickTarget = hit.point;								// vector, otherwise find an alternative point by raycasting for a new point 
								hitCollider = hit.collider.gameObject;					// until reaching something appropriate
							}else{
								hitCollider = hit.collider.transform.parent.gameObject;
								if(Physics.Raycast(cam.transform.position,ray.direction,out hit, Mathf.Infinity,specialMask)){		
									clickTarget = hit.point;
								}
							}
							touchPos = hit.point;
							if(! gravGun.gunInUse && !RefCollection.pMover.moving && !gravGun.pointertrigger){			// Then, while nothings going on which requires 
								// Unlike mouse input this list also includes layer 0, so a touch
								// on it never becomes a tap.
								if(hitInt == 0			// something else,Give up on this and go to instant release if the project wants some
								|| hitInt == 12			// icon on the screen, which is already confirmed by the fact that gravgun isn't in use.
								|| hitInt == 14
								|| hitInt == 15
								|| hitInt == 22
								|| hitInt == 23
								|| hitInt == 30
								|| hitInt == 31){
									holdTimer = holdLimit;
								}
							}
						}else{
							if(hit.collider.gameObject.layer != 28){
								clickTarget2 = hit.point;
								hitCollider2 = hit.collider.gameObject;
							}else{
								hitCollider2 = hit.collider.transform.parent.gameObject;
								if(Physics.Raycast(cam.transform.position,ray.direction,out hit, Mathf.Infinity,specialMask)){
									clickTarget2 = hit.point;
								}
							}
							touchPos2 = hit.point;
						}
					}else{
						if(i == 0){
							clickTarget = nullVectorPoint;			// Here instead if you didn't really hit anything and so if you're holding space outside the map you
						}else{
							clickTarget2 = nullVectorPoint;
						}
						if(! gravGun.gunInUse && !RefCollection.pMover.moving && !gravGun.pointertrigger){
							if(i == 0){
								holdTimer = holdLimit;
							}else{
								holdTimer2 = holdLimit;
							}
						}
					}
				}
				if(Input.GetTouch(i).phase == TouchPhase.Moved ||Input.GetTouch(i).phase == TouchPhase.Stationary){
					if(i ==0){
						holdTimer += Time.deltaTime;
					}else{
						holdTimer2 += Time.deltaTime;
					}
					
					// Both hold checks run for whichever finger is being processed, so the current
					// finger's position can be written into either joystick position.
					if(holdTimer>holdLimit){
						TouchHold = true;
						targetObject = hitCollider;					//Set targetobject to current collider for getting near object movement controll due to that annoying physics limitation
						joystickCurrentPosition = Input.GetTouch(i).position;
					}
					if(holdTimer2 > holdLimit){
						TouchHold2 = true;
						targetObject2 = hitCollider2;
						joystickCurrentPosition2 = Input.GetTouch(i).position;
						}
					if(gravGun.gunInUse){						// Use specific layermasks based on wether or not gravgun hasn't been used yet.
						layerMask = normalMask1;
					}else{
						layerMask = normalMask2;
					}
					ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);		// Ray used to raycast for games collider layer
					distance = Vector3.Distance(Camera.main.transform.position,		// Distance is then used to set another Empty point which can't hit any
						RefCollection.player.transform.position);					// colliders between player and input point
					ray2 = new Ray(Camera.main.transform.position,
						ray.direction.normalized*distance);
					emptyVector = ray.GetPoint(distance);
					nullVectorPoint = ray2.GetPoint(distance);
					anotherNullpoint = new Vector3(nullVectorPoint.x,RefCollection.player.transform.position.y,nullVectorPoint.z);
				
					// Stationary fingers keep their previous raycast result; only moved fingers
					// cast again.
					if(Input.GetTouch(i).phase != TouchPhase.Stationary){
						if(Physics.Raycast(cam.transform.position,ray.direction,out hit, Mathf.Infinity, layerMask)){
							hitInt = hit.collider.gameObject.layer;						// This just note the integer for the hit collider
							if(i == 0){	
								if(hit.collider.gameObject.layer != 28){					// If hit object doesn't belong to the snappable layer then set a new 
									clickTarget = hit.point;							// vector, otherwise find an alternative point by raycasting for a new point 
									hitCollider = hit.collider.gameObject;				// until reaching something appropriate
								}else{
									hitCollider = hit.collider.transform.parent.gameObject;			
									if(Physics.Raycast(cam.transform.position,ray.direction,out hit, Mathf.Infinity,specialMask)){
										clickTarget = hit.point;
									}
								}
								touchPos = hit.point;
								if(! gravGun.gunInUse && !RefCollection.pMover.moving && !gravGun.pointertrigger){			// Then, while nothings going on which requires 
									if(hitInt == 12			// something else,Give up on this and go to instant release if the project wants some
									|| hitInt == 14			// icon on the screen, which is already confirmed by the fact that gravgun isn't in use.
									|| hitInt == 15
									|| hitInt == 22
									|| hitInt == 23
									|| hitInt == 30
									|| hitInt == 31){
										holdTimer = holdLimit;
									}
								}
							}else{
								if(hit.collider.gameObject.layer != 28){
									clickTarget2 = hit.point;
									hitCollider2 = hit.collider.gameObject;
								}else{
									hitCollider2 = hit.collider.transform.parent.gameObject;
									if(Physics.Raycast(cam.transform.position,ray.direction,out hit, Mathf.Infinity,specialMask)){
										clickTarget2 = hit.point;
									}
								}
								touchPos2 = hit.point;
								if(! gravGun.gunInUse && !RefCollection.pMover.moving && !gravGun.pointertrigger){			// Then, while nothings going on which requires 
									if(hitInt == 12			// something else,Give up on this and go to instant release if the project wants some
									|| hitInt == 14			// icon on the screen, which is already confirmed by the fact that gravgun isn't in use.
									|| hitInt == 15
									|| hitInt == 22
									|| hitInt == 23
									|| hitInt == 30
									|| hitInt == 31){
										holdTimer2 = holdLimit;
									}
								}
							}
						}else{
							if(i == 0){
								clickTarget = nullVectorPoint;		// Here instead if you didn't really hit anything and so if you're holding space outside the map you
							}else{
								clickTarget2 = nullVectorPoint;
							}
							if(! gravGun.gunInUse && !RefCollection.pMover.moving && !gravGun.pointertrigger){
								if(i == 0){
									holdTimer = holdLimit;
								}else{
									holdTimer2 = holdLimit;
								}
							}
						}
					}
				}
				// Release of finger 0 drives the primary tap and stop flags; any other finger
				// drives the second set and does not set TouchStop.
				if(Input.GetTouch(i).phase == TouchPhase.Ended){		// If user has ended their touch
					if(i == 0){
						TouchStop = true;										// then set these values to true
						if(holdTimer< holdLimit){
							TouchTap = true;				// Note that a quick press is literally what it is, it defaults to a tap when releases so a special
							if(hitCollider != null){		// use is nessesary
															// This section sets automated movement to occur if one actually hit a hackable door with a tap.
								if(hitCollider.layer == 10){
									targetObject = hitCollider.transform.parent.gameObject;
								}
								if(hitCollider.layer == 8){
									targetObject = RefCollection.player;
								}
								if(hitCollider.gameObject.layer == 17
									&& !gravGun.gunInUse){
									targetObject = hitCollider.gameObject;
								}
							}
						}
					}else{
						if(holdTimer2< holdLimit){
							TouchTap2 = true;
							if(hitCollider2 != null){
								if(hitCollider2.layer == 10){
									targetObject2 = hitCollider2.transform.parent.gameObject;
								}
								if(hitCollider2.layer == 8){
									targetObject2 = RefCollection.player;
								}
								if(hitCollider2.gameObject.layer == 17
									&& !gravGun.gunInUse){
									targetObject2 = hitCollider2.gameObject;
								}
							}
						}
					}
					if(i == 0){
						TouchHold = false;							// It's actually kinda redundant with the clear but bool's clean enough as closure
					}else{
						TouchHold2 = false;
					}
					// Both timers reset on any finger's release, so lifting one finger restarts
					// the other's hold count.
					holdTimer = 0; 
					holdTimer2 = 0;
					StartCoroutine("Default");		// This coroutine turns off the bools
				}
			}
		}
	}
	}


// ClearTarget exists for a number of reasons, mainly being an control unit that doesn't have to be concerned by all the other specifics, though it also has purpose.
		// Specifically after releasing, the game had a really annoying tic, which I figured was caused by a bool reset in the middle of one movement, which then confused the 
		// target variable by actually changing its direction to wherever the player was at. By themselves I didn't think the Default coroutine would be the problem, but with
		// Clear in mind it's actually pretty obvious, the bools just don't get reset fast enough. By not resetting my target if mouse button isn't being held down I actually 
		// pinpointed the Default coroutine as the single biggest problem in general, removing it with the clearInput function ultimately for me just later forced me to go back
		// and be really careful when it comes to messing with bools in either InputManager or Movecar that might affect the other.
	private void ClearTarget(){
		// Does nothing while the gravgun is in use, so targets stay set during firing.
		if(!gravGun.gunInUse){						// Only really applicable for prefire mechanics

			if(targetObject != null && !TouchHold){		// Sets target to null, which essentially means that player will stop running towards colliders.
				targetObject = null;
			}
			if(targetObject2 != null && !TouchHold2){	// In multiTouch a generic timer isn't around and so I have to use the second timer
				targetObject2 = null;
			}

			// The && binds first: this passes when no fingers touch in touch mode, or whenever no
			// hold is active.
			if(touchControls && Input.touchCount == 0 ||
				!TouchHold){
				// Zeroing every mover value along with the input stops leftover motion from the
				// last target.
				if(RefCollection.pMover.moving){		//There is a special option for more accurate stutter prevention, it might be redundant now but it works.

					ClearInput();
					RefCollection.pMover.dx = 0;
					RefCollection.pMover.dz = 0;
					RefCollection.pMover.dy = 0;
					RefCollection.pMover.directionLength2 = 0;
					RefCollection.pMover.directionVector = Vector3.zero;
					RefCollection.pMover.moveVector = Vector3.zero;
				}
			}
		}
	}

	// ClearInput is just a veritble abundance of variable reset.
	public void ClearInput(){
		// Clears the touch and hold flags on both fingers, but TouchStop2 and TouchBegin2 are left
		// unchanged.
		holdTimer = 0;				// Tries to turn off all touch inputs (though not every second one) as well as the inputdirection and targets to kill the player from stuttering
		holdTimer2 = 0;
		TouchTap = false;
		TouchTap2 = false;
		TouchStop = false;
		TouchBegin = false;
		TouchHold = false;
		TouchHold2 = false;
		targetObject = null;
		targetObject2 = null;
		RefCollection.pMover.moveInput = 0;
	}

		// Similar type of script to my keyboard controller, this is kinda intended to limit time for inputs to be sensed, since I've had a problem with how
		// the player will cause self repairing stutter upon receiving new inputs before having released the player. Because input bool constantly returns true until 
		// dismissido with that delay then very short inputs will cause the player to dash like crazy in original directions before being reset. Using Default instead of the
		// entirety of ClearInput is done to prevent MoveCar from not being able to access the player and incorporate the vector, this proved to be one of my bigger problems
		// in how to actually handle a clean transition which moveCar wasn't too fond off about. This coroutine waits for two frame ends and a fixed update before disabling booleans and setting the
		// moveInput back to zero.
	IEnumerator Default(){
		// While rotateShoot is set the coroutine ends at once and no flags are cleared.
		if(!gravGun.rotateShoot){					// Prevents Gunner from resetting his own rotation mechanism.
			// Waits two frame ends and a fixed step so physics code still sees this release before
			// the flags drop.
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();
			yield return new WaitForFixedUpdate();
			TouchTap = false;
			TouchTap2 = false;
			TouchStop = false;
			TouchBegin = false;
			TouchHold = false;
			TouchHold2 = false;
			// The timers are zeroed here too, so a press that starts during the wait loses the
			// time it has held so far.
			holdTimer = 0;
			holdTimer2 = 0;
			RefCollection.pMover.moveInput = 0;		// Sets this to a full stop for arbitrary amount of time before ends
		}
	}
}
