using UnityEngine;

// the lightning between an electric target and what it hits
public class LightningBeam : MonoBehaviour {
	
	public GameObject startPos;
	public GameObject endPos;
	public Vector3 offset;
	public Vector3 dir;
	public bool activated;
}
