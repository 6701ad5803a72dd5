/*
 * Draws a beam with a LineRenderer from startPos toward the gravity gun's newParent on each
 * LateUpdate while beamActive is set. A raycast along that direction decides where the beam ends.
 * While the gun's shootAnim runs, the beam narrows each frame. ActivateBeam sets the flag and
 * waits one fixed-update step before showing the renderer. DisableBeam hides the renderer and
 * restores its width and shrink.
 */
using UnityEngine;
using System.Collections;

public class BeamAnimator : MonoBehaviour {
	
	public GameObject startPos;
	private GameObject gravgunParent;
	public LineRenderer lineRenderer;
	public bool beamActive;
	
	private GravGun gravGun;
	private float StartWidth = 1.5f;
	private float EndWidth = 1.5f;
	
	private Vector3 direction;
	/// <summary>
	/// Passed as the layer mask to Physics.Raycast, so colliders on layers outside this mask do not
	/// stop the ray.
	/// </summary>
	private int ignoreOtherLayers = 8192;
	private RaycastHit hit;
	/// <summary>
	/// Width taken off during the shoot animation, growing 4 units per second. For example, after
	/// 0.25 s the beam is 1.5 − 1.0 = 0.5 wide. DisableBeam sets it back to zero.
	/// </summary>
	private float shrink;
	
	public float dist;
	public float otherdist;
	public GameObject hitobj;
	
	void Start () {
		lineRenderer = this.GetComponent<LineRenderer>();
		gravGun = RefCollection.gravgunScript;
	}
	
	void LateUpdate () {
		if (beamActive) {
			lineRenderer.SetPosition(0, startPos.transform.position);
			direction = gravGun.newParent.transform.position - startPos.transform.position;
			
			if (Physics.Raycast(startPos.transform.position,direction.normalized,out hit,Mathf.Infinity, ignoreOtherLayers)) {
				dist = hit.distance;
				hitobj = hit.collider.gameObject;
				if (!gravGun.shootAnim) {
					// While carrying, the end point falls back onto the start point, giving a
					// zero-length beam. This happens when the hit object is not on layer 13 or
					// lies closer than 0.1.
					if (gravGun.carryObject && (hitobj == null || hitobj.layer != 13 || dist < 0.1f)) {
						lineRenderer.SetPosition(1, startPos.transform.position);
					}
					else {
						lineRenderer.SetPosition(1, hit.point);
					}
				}
			}
			else {
				if (!gravGun.shootAnim) {
					lineRenderer.SetPosition(1, startPos.transform.position);
				}
			}
			
			// Width changes only during shootAnim. End points are frozen then, because both
			// SetPosition(1) branches above check !shootAnim.
			if (gravGun.shootAnim) {
				shrink += Time.deltaTime * 4;
				lineRenderer.SetWidth(1.5f-shrink,1.5f-shrink);
			}
		}
		else {
			if (lineRenderer.enabled) {
				DisableBeam();
			}
		}
	}
	
	public void DisableBeam () {
		beamActive = false;
		lineRenderer.enabled = false;
		lineRenderer.SetWidth(StartWidth,EndWidth);
		shrink = 0f;
	}
	
	public void ActivateBeam () {
		if (gravgunParent == null) {
			gravgunParent = gravGun.newParent;
		}
		beamActive = true;
		StartCoroutine("WaitFix");	
	}
	
	/// <summary>
	/// Waits for the next fixed-update step, then checks gunInUse. The renderer is shown only if
	/// the gun is still in use; otherwise everything is reset through DisableBeam.
	/// </summary>
	IEnumerator WaitFix () {
		
		yield return new WaitForFixedUpdate();
			
			if (gravGun.gunInUse) {
				lineRenderer.enabled = true;
			}
			else {
				DisableBeam();
			}
	}
}
