/*
 * Tracks the player's shield energy. Update drains it while electricDrain is set, turns the
 * PlayerShield electric effect on or off to match, and shuts the shield down once energy reaches
 * zero. BoostShield applies one pending boostValue, where a positive value recharges and zero or
 * less counts as a hit. It clamps the result to 0–100, starts the matching shield coroutine, and
 * clears the pending value through RetValue. Callers must set boostValue before each BoostShield
 * call.
 */
using UnityEngine;

public class EnergyMeter : MonoBehaviour {
	//	dispenser stuff
	public float realEnergy;
	public float energyMax;
	
	//	player stuff
	public float currentEnergy;
	public float currentRegenSpeed;
	public float origRegenSpeed;
	
	public float currentDepleteSpeed;
	public float origDepleteSpeed;
	
	//Ligand Shield
	public float shieldRealEnergy;
	public float shieldEnergyMax;
	public float shieldCurrentEnergy;
	
		
	//checks
	public float boostValue;
	public float regenBoost;
	public float boostTimer;
	
	public bool disableRegen;
	public bool regenBoostActive;
	
	public bool electricDrain;
	public bool disableEffect;
	
	public PlayerShield pShield;
	
	// Use this for initialization
	void Start () {
		origDepleteSpeed = currentDepleteSpeed;
		origRegenSpeed = currentRegenSpeed;
		pShield = RefCollection.playerShield;
	}
	
	void Update () {
		// Computed before this frame's drain, so shieldRealEnergy lags shieldCurrentEnergy by one
		// frame.
		shieldRealEnergy = Mathf.Clamp(shieldCurrentEnergy,0,shieldEnergyMax);
		
		if (electricDrain) {
			// Drains per second. For example, a deplete speed of 10 removes 10 energy each second
			// of drain.
			shieldCurrentEnergy -= currentDepleteSpeed * Time.deltaTime;
			if (!pShield.shieldElectricEffect) { pShield.ShieldElectricEffectOn(); }
			if (shieldCurrentEnergy <= 0.0f) {
				pShield.StartCoroutine("DisableShield");
				// Clearing the flag stops DisableShield from being started again every frame. On
				// the next frame the else branch turns the electric effect off.
				electricDrain = false;
			}
		}
		else {
			if (pShield.shieldElectricEffect) {
				pShield.ShieldElectricEffectOff();
			}
		}
	}
			
	public void BoostShield () {
		shieldCurrentEnergy += boostValue;
		
		// The 100 cap is fixed here and does not use shieldEnergyMax.
		if (shieldCurrentEnergy > 100f) {
			shieldCurrentEnergy = 100f;
		}
		// For example, energy 30 with boostValue −10 becomes 20 and plays the hit animation.
		// Setting disableEffect skips the animation for this one call.
		if (boostValue <= 0.0f && shieldCurrentEnergy > 0.0f && !disableEffect) {
			pShield.ShieldHitAnim();
		}
		if (shieldCurrentEnergy <= 0f) {
			shieldCurrentEnergy = 0f;
			if (pShield.gameObject.activeInHierarchy) {
				pShield.StartCoroutine("DisableShield");
			}
		}
		if (boostValue > 0.0f) {
			if (shieldCurrentEnergy > 0f && pShield.gameObject.activeInHierarchy) {
				pShield.StartCoroutine("ShieldActivate");
			}
		}	
		
		// Clears boostValue and disableEffect, so a repeated call without setting them again adds
		// nothing and plays the hit animation.
		RetValue();
		
	}
	
	public void ReturnDrainValue () {
		if (electricDrain) {
			electricDrain = false;
		}
		// Restores the deplete speed that Start captured.
		currentDepleteSpeed = origDepleteSpeed;
	}
	
	public void ReturnDrainValueFX () {
		if (electricDrain) {
			electricDrain = false;
		}
		currentDepleteSpeed = origDepleteSpeed;
		// Same as ReturnDrainValue, and also starts the ShieldEnable coroutine on the shield.
		pShield.StartCoroutine("ShieldEnable");
	}
	
	void RetValue () {
		boostValue = 0.0f;
		disableEffect = false;
		return;
	}
}
