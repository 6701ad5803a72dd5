using UnityEngine;

// an enemy's health, shocks and death, shown through its BotStates
public class GeneralEnemyController : MonoBehaviour {
	
	public float health = 100f;
	// the damage taken so far
	public float damageDealt;
	public bool dead;
	// left to scripts
	public bool puppet;
	
	BotStates botStates;
	
	void Awake () {
		botStates = GetComponent<BotStates>();
	}
	
	// the enemy dies once the damage reaches its health
	public void DealDamage () {
		if (!dead && damageDealt >= health) {
			dead = true;
			botStates.SetState(botStates.DeathState);
		}
	}
	
	public void Shock () {
		if (!dead) {
			botStates.SetState(botStates.ShockedState);
		}
	}
	
	public void SetPuppetMode () {
		puppet = true;
	}
}
