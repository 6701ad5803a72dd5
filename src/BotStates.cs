/*
 * Keeps a bot's integer state and mirrors it to an Animator "State" parameter and a SoundManager.
 * Callers change CurrentState through SetState, and the next FixedUpdate pushes any change to the
 * animator and swaps the sound to the clip whose ID equals the state number.
 */
using UnityEngine;

public class BotStates : MonoBehaviour
{

	public int PatrolState = 1;
	public int RunState = 2;
	public int ConfusedState = 3;
	public int ShockedState = 4;
	public int DeathState = 5;
	public int MeleeAttackState = 6;
	public int RangedAttackState = 7;
	public int StunnedState = 8; 
	public int DefaultState = 0;
	public int IdleState = 0;
	public int CurrentState = 0;
	int PreviousState = 0;
	
	public Animator pAnimator;
	public SoundManager sManager;
	
	public bool Attacking = false;
	
	// Use this for initialization
	void Awake ()
	{
		CurrentState = DefaultState;
		PreviousState = CurrentState;
		
		pAnimator = GetComponentInChildren<Animator>();
		//set the initial state
		pAnimator.SetInteger("State", CurrentState);
		
		sManager = GetComponentInChildren<SoundManager>();
		
		// Set to -1 after the setup above so the first FixedUpdate always sees a change and plays
		// the sound for the starting state.
		PreviousState = -1;
	}
	
	public void SetState(int s){
		CurrentState = s;
	}
	
	void FixedUpdate(){
		
		//if our state has been changed update it all accordingly
		if(PreviousState != CurrentState)
		{
			
			if(pAnimator != null)
			pAnimator.SetInteger("State", CurrentState);
			
			if(sManager != null)
			{
				sManager.StopAll();
				sManager.PlayByID(CurrentState);
			}
		}
	
		PreviousState = CurrentState;
	}
	
	public void PlaySound(int soundID)
	{
		if(sManager != null)
			sManager.PlayByID(soundID);
	}
	
	//get the bot ready to do damage
	void AttackTime(int isAttacking)
	{
		// Any nonzero argument sets Attacking.
		if(isAttacking == 0)
			Attacking = false;
		else
			Attacking = true;
	}
	
}
