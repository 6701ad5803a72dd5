using UnityEngine;

// starts a dialogue
public class DialogTrigger : MonoBehaviour {
	
	public bool dialogueStarted;
	
	// started by another script rather than by the player
	public void RemoteTrigger () {
		dialogueStarted = true;
	}
}
