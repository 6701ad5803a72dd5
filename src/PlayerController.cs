using UnityEngine;

// the player's state: controls, battery and shocks
public class PlayerController : MonoBehaviour {
	
	public bool disableControls;
	public bool immunity;
	public bool cinematicEvent;
	public bool playerKilled;
	
	public float battery = 100f;
	public bool shocked;
	public float batterDrainSpeed = 1f;
	public int shockDamage;
	float origDrainSpeed;
	
	public GameObject backpack;
	public bool hasBackpack;
	
	void Start () {
		origDrainSpeed = batterDrainSpeed;
	}
	
	// ends a shock; the shock damage comes off the battery unless the player is immune
	public void Shocked () {
		shocked = false;
		batterDrainSpeed = origDrainSpeed;
		if (!immunity) {
			battery -= shockDamage;
			if (battery <= 0f) {
				battery = 0f;
				playerKilled = true;
			}
		}
	}
	
	// puts the backpack on the player
	public void SetBackpackState () {
		hasBackpack = true;
		if (backpack != null) {
			backpack.SetActive(true);
		}
	}
}
