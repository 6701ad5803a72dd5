using UnityEngine;

// the player's gravity gun, as the other scripts read it
public class GravGun : MonoBehaviour {
	
	// where a carried object is held
	public GameObject newParent;
	
	public bool gunInUse;
	public bool carryObject;
	public bool shootAnim;
	public bool pointertrigger;
	public bool rotateShoot;
	public bool playDissolve;
	
	// puts the gun back to idle
	public void DefaultMode () {
		gunInUse = false;
		carryObject = false;
		shootAnim = false;
		pointertrigger = false;
		rotateShoot = false;
	}
}
