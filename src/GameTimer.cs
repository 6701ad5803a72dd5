/*
 * Counts seconds while running: Activate starts it, and each Update adds that frame's deltaTime.
 */
using UnityEngine;

// the level's timer
public class GameTimer : MonoBehaviour {
	
	public float time;
	public bool running;
	
	public void Activate () {
		running = true;
	}
	
	void Update () {
		if (running) {
			time += Time.deltaTime;
		}
	}
}
