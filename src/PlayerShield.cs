using UnityEngine;
using System.Collections;

// the player's shield: its object shows or hides, with an electric effect and a hit animation
public class PlayerShield : MonoBehaviour {
	
	public GameObject shieldObject;
	public GameObject electricEffect;
	public Animation shieldAnim;
	
	public bool shieldElectricEffect;
	public bool shieldUp = true;
	
	public void ShieldElectricEffectOn () {
		shieldElectricEffect = true;
		if (electricEffect != null) {
			electricEffect.SetActive(true);
		}
	}
	
	public void ShieldElectricEffectOff () {
		shieldElectricEffect = false;
		if (electricEffect != null) {
			electricEffect.SetActive(false);
		}
	}
	
	public void ShieldHitAnim () {
		if (shieldAnim != null) {
			shieldAnim.Play("ShieldHit");
		}
	}
	
	// the energy ran out
	IEnumerator DisableShield () {
		ShieldElectricEffectOff();
		yield return new WaitForEndOfFrame();
		ShowShield(false);
	}
	
	// energy came back
	IEnumerator ShieldActivate () {
		yield return new WaitForEndOfFrame();
		ShowShield(true);
	}
	
	// the drain ended
	IEnumerator ShieldEnable () {
		ShieldElectricEffectOff();
		yield return new WaitForEndOfFrame();
		ShowShield(true);
	}
	
	void ShowShield (bool show) {
		shieldUp = show;
		if (shieldObject != null) {
			shieldObject.SetActive(show);
		}
	}
}
