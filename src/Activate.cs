/*
 * Sets activated, then switches on each GameObject in targets; with an empty array, only the flag
 * changes.
 */
using UnityEngine;

// switches on what it controls
public class Activate : MonoBehaviour {
	
	public GameObject[] targets;
	public bool activated;
	
	public void Activated () {
		activated = true;
		for (int i = 0; i < targets.Length; i++) {
			targets[i].SetActive(true);
		}
	}
}
