using UnityEngine;

// a button that can be locked
public class ButtonControl : MonoBehaviour {
	
	public bool locked;
	
	// any nonzero value locks, zero unlocks
	public void Lock (int s) {
		locked = s != 0;
	}
}
