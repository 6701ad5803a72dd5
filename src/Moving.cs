/*
 * Holds the player's movement values, which other scripts read and write; Halt zeroes the motion
 * values and, when the object has a Rigidbody, its velocity, but leaves moveDisabled, fallTimer
 * and fallDamagePrevent as they were.
 */
using UnityEngine;

// the player's mover values
public class Moving : MonoBehaviour {
	
	public bool moving;
	public bool moveDisabled;
	public float fallTimer;
	public bool fallDamagePrevent;
	public float moveInput;
	
	public float dx, dy, dz;
	public float directionLength2;
	public Vector3 directionVector;
	public Vector3 moveVector;
	
	// stops the player where it stands
	public void Halt () {
		moving = false;
		moveInput = 0;
		dx = 0;
		dy = 0;
		dz = 0;
		directionLength2 = 0;
		directionVector = Vector3.zero;
		moveVector = Vector3.zero;
		Rigidbody rigi = GetComponent<Rigidbody>();
		if (rigi != null) {
			rigi.velocity = Vector3.zero;
		}
	}
}
