using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System;

public class PlayerCombat : MonoBehaviour 
{
	private enum CombatStates 
	{
		Relaxed = 0,
		Ready,
		Strong,
		Weak,
		Weak2,
		Weak3
	}

	private Player player;
	private CombatStates state;
	public float combatRange = 2.5f;
	
	private bool dontResetWeak = false;
	private int weakComboCount = 1;

	public void Awake()
	{
		player = gameObject.GetComponent<Player>();
	}

	private void DoStrongDamage(List<Unit> enemies) 
	{
		foreach (Unit enemy in enemies) 
		{
			player.DoStrongDamage(enemy, 1.5f);
		}
	}

	private bool IsEnemyInFront(Unit enemy) 
	{
		// The direction to the enemy must lie within 30 degrees of the player's facing.
		if (Vector3.Dot ((enemy.transform.position - player.transform.position).normalized, player.transform.forward.normalized) >= (Math.Sqrt (3) / 2)) 
		{
			return true;
		}
		return false;
	}

	private void DoWeakDamage(List<Unit> enemies) 
	{
		foreach (Unit enemy in enemies) 
		{
			// The first two combo hits only reach enemies that pass IsEnemyInFront. The third hit
			// reaches every enemy in range.
			if (weakComboCount <= 2) 
			{
				if (IsEnemyInFront (enemy)) 
				{
					player.DoWeakDamage (enemy, weakComboCount);
				} else 
				{
					continue;
				}
				continue;
			} 

			player.DoWeakDamage (enemy, weakComboCount);
		}
	}

	/// <summary>
	/// Call this method to give damage to objects in list. Only Animations call it
	/// </summary>
	public void DoDamage(List<Unit> enemies) 
	{
		if (state == CombatStates.Strong) {
						DoStrongDamage (enemies);
						return;
		}
		// This relies on the enum order: Weak, Weak2 and Weak3 are the values above Strong.
		if (state >= CombatStates.Weak) {
						DoWeakDamage (enemies);
						return;
		}
		return;
	}
	
	//	Access state, returns Int32 casted from CombatState
	public int GetState() {
		return (Int32) state;
	}
	
	private bool CanComboAttack()
	{
		return false;
	}

	List<Unit> GetEnemies() {

		List<Unit> found = new List<Unit> ();
		Collider[] hitColliders = Physics.OverlapSphere (player.transform.position, combatRange);

		foreach (Collider col in hitColliders) {
						
						Unit unit = null;
						// This collects every Unit within combatRange except the player itself. A
						// unit with several colliders is added once, so it takes each hit once.
						if (col.TryGetComponent<Unit> (out unit)) {
										if (unit is Player || found.Contains (unit))
												continue;
										found.Add (unit);
								}
				}
		return found;
	}

	public void SetReady() 
	{
				state = CombatStates.Ready;
		Debug.Log (player.mainWeapon);
				// ResetStance restarts itself, so Ready keeps resetting the combo every
				// weapon-Speed seconds, or every 1.5 s with no weapon. Only SetRelaxed stops it.
				StartCoroutine ("ResetStance", player.mainWeapon == null ? 1.5f : player.mainWeapon.Speed);
		StartCoroutine ("Parent");
		}

	/// <summary>
	/// Sets the character state to relaxed.
	/// </summary>
	public void SetRelaxed() 
	{
		state = CombatStates.Relaxed;
		StartCoroutine("Unparent");
		StopCoroutine ("ResetStance");
	}
	
	/// <summary>
	/// Sets state to strong attack
	/// </summary>
	public void SetStrong() 
	{
		state = CombatStates.Strong;
		DoDamage(GetEnemies());
	}
	
	/// <summary>
	/// Sets the weak state
	/// </summary>
	public void SetWeak(float time) 
	{
		// The combo count selects Weak, Weak2 or Weak3, and the hit is dealt in that state.
		state = CombatStates.Weak + weakComboCount - 1;
		DoDamage(GetEnemies());
		weakComboCount++;
		//	increase the weak counter, if the counter is < 3, can continue to the next phase.
	}


	/// <summary>
	/// Switchs the stance.
	/// </summary>
	public void SwitchStance() 
	{
		switch(state) 
		{
		case CombatStates.Relaxed:
			{
				SetReady();
				break;
			}
		case CombatStates.Ready:
		{
			SetRelaxed();
			break;
		}			
		}
	}
	
	/// <summary>
	/// Determines whether strong attack is doable in the current stance.
	/// </summary>
	/// <returns><c>true</c> if this instance can strong attack; otherwise, <c>false</c>.</returns> 
	public bool CanStrongAttack(Weapon weapon) 
	{
		return state == CombatStates.Ready;
	}

	/// <summary>
	/// Determines whether weak attack is doable in the current stance.
	/// </summary>
	/// <returns><c>true</c> if this instance can weak attack; otherwise, <c>false</c>.</returns>
	public bool CanWeakAttack(float time) 
	{
		// Weak3 is not included here, so a third hit ends the chain until ResetStance runs.
		if (state == CombatStates.Ready || state == CombatStates.Weak || state == CombatStates.Weak2) 
		{
			return true;
		}
		return false;
	}
	
	//	- called to reset the stance, after the weapon overcomes its speed property
	private IEnumerator ResetStance(float time) 
	{
		yield return new WaitForSeconds(time);
		if (!dontResetWeak) {
						weakComboCount = 1;
						state = CombatStates.Ready;
						gameObject.GetComponent<Animator> ().SetInteger ("Attack", 1);
				}

		Debug.Log (player.mainWeapon);
		StartCoroutine ("ResetStance", player.mainWeapon == null ? 1.5f : player.mainWeapon.Speed);
	}

	private IEnumerator Parent () 
	{
		// Moving the weapon is delayed 0.5 s to match the stance animation.
		yield return new WaitForSeconds(0.5f);
		if(player.mainWeapon != null) {
			player.mainWeapon.transform.rotation = player.handLocation.rotation;
			player.mainWeapon.transform.position = player.handLocation.position;
			player.mainWeapon.transform.parent = player.handLocation;
		}
	}

	private IEnumerator Unparent () 
	{
		yield return new WaitForSeconds(0.5f);
		if(player.mainWeapon != null) {
			player.mainWeapon.transform.rotation = player.mainWeapLoc.rotation;
			player.mainWeapon.transform.position = player.mainWeapLoc.position;
			player.mainWeapon.transform.parent = player.mainWeapLoc;
		}
	}
}
