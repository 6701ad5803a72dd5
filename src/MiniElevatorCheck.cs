/*
 * Reverses a moving mini elevator when its collider hits something below it, at most once per
 * trip.
 */
using UnityEngine;

public class MiniElevatorCheck : MonoBehaviour {
	
	int layer;
	MiniElevator controller;
	Transform myTransform;
	
	void Start () {
		controller = GetComponentInParent<MiniElevator>();
		myTransform = transform;
	}
	
	void OnCollisionEnter(Collision other)
	{
		if(controller.moveActivated && !controller.switched)
		{
			layer = other.collider.gameObject.layer;
			// A player riding the platform is ignored. The switched flag, cleared in Completed,
			// prevents further reversals.
			if((layer == (int)Layer.player && !controller.characterInElevator) || layer == (int)Layer.MovingActor || layer == (int)Layer.Item || layer == (int)Layer.IgnoreColliders || layer == (int)Layer.AiViewColliders)
			{
				if(other.collider.transform.position.y < myTransform.position.y) 
				{
					controller.switched = true;
					controller.ActivateElevator();
				}
			}
		}
	}
}
