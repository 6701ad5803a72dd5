using UnityEngine;

// the level's checkpoint
public class CheckPoint : MonoBehaviour {
	
	// set when the level is loaded from this checkpoint
	public bool LoadCheckPoint;
}
