using UnityEngine;

// a laser trigger whose timer a cinematic can cancel
public class LaserTrigger : MonoBehaviour {
}
