/*
 * Starts a mini elevator after a delay when something hits this object hard enough, and switches
 * that elevator to automatic.
 */
using UnityEngine;
using System.Collections;

public class elevatorCollisionTrigger : MonoBehaviour {

	
	public GameObject target;
	public float delay;
	
	MiniElevator miniEl;
	
	void Start () {
		if(target.name == "MiniElevator")
		{
			miniEl = target.GetComponent<MiniElevator>();
		}
	}
	
	void OnCollisionEnter(Collision collision)
    {
        // Relative speed times the other body's mass: 50 kg at 5 m/s gives 250, which is above the
        // 200 cutoff.
        float forceThreshold = collision.relativeVelocity.magnitude * collision.rigidbody.mass;
       
		if (forceThreshold > 200 && target.name == "MiniElevator")
        {
          StartCoroutine("ActivateMiniElevator", target);
        }
    }
	
	IEnumerator ActivateMiniElevator(GameObject obj)
	{
		yield return new WaitForSeconds(delay);
		miniEl.ActivateElevator();
		miniEl.automatic = true;
	}
}
