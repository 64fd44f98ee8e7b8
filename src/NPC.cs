/*
 * An NPC unit with range-checked attacks on a cooldown, plus sound cues on attacking, being struck
 * and dying. Awake caches the NpcController and SoundManager on the same object. Attack then uses
 * the controller to face and animate, and a coroutine returns the attack to Ready. On death, the
 * NPC scatters its inventory and tears down its controller and collider.
 */
using UnityEngine;
using System.Collections;

/* Very simple class that holds information about the NPC, shared by the unit behavior tree and the dialogue tree. 
 */
public class NPC : Unit {

	[SerializeField] private float attackRange;
	[SerializeField] private int idDontChange;
	[SerializeField] private float attackSpeed;
	public NpcInvetory inventory;
	NpcController controller;
	SoundManager soundmgr;
	AttackState attack;

	public int Id {
		get { return idDontChange; }
	}

	void OnDisable(){
		if (controller != null ) {
			controller.enabled = false;
		}
	}
	void OnEnable () {
		if (controller != null) {
			controller.enabled = true;
		}
	}

	public float AttackRange {
		get { return attackRange; }
	}
	public float AttackSpeed {
		get { return attackSpeed;  }
	}
	enum AttackState {
		Ready, 		//	attack ready
		Cooldown	//	attack has been throw, wait CD
	}


	new void Awake(){
		controller = GetComponent<NpcController>();
		soundmgr = GetComponent<SoundManager>();

	}

	public bool Attack(Unit who) {
		// The 0.3 margin lets a target just past attackRange still be hit.
		if ((who.transform.position - this.transform.position).magnitude > attackRange + 0.3f) {
			Debug.Log("Out of range.");
			return false;
		}
		if (attack == AttackState.Cooldown ) 
		{	return false;	}

		controller.Face(who.transform.position);
		controller.AttackAnim ();
		DoDamage(who);
		// Cooldown is set before the coroutine starts, so calls made meanwhile return false until
		// it ends.
		attack = AttackState.Cooldown;
		StartCoroutine( AttackCooldown(AttackSpeed) );
		return true;
	}

	IEnumerator AttackCooldown(float time) {
		float ts = 0f;
		// Time.deltaTime is summed once per frame, so with AttackSpeed 1.5 the attack is Ready
		// again after about 1.5 seconds.
		while (ts < time) {
			ts += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		attack = AttackState.Ready;
	}

	void TossOutInventory() {
		if (inventory == null) {
			return;
		}
		// Each item is placed 2 units out horizontally at the NPC's height, with the angle stepped
		// by 45 per item; null entries do not advance it.
		float deg = 0;
		foreach (Item item in inventory.GetItems() ) {
			if (item == null) {
				continue;
			}
			Vector3 pos = new Vector3 (Mathf.Cos (deg)*2, 0, Mathf.Sin (deg)*2);
			pos.x += gameObject.transform.position.x;
			pos.y = gameObject.transform.position.y;
			pos.z += gameObject.transform.position.z;
			item.gameObject.transform.position = pos;
			item.gameObject.SetActive(true);
			deg += 45;
		}

	}

	/// <summary>
	/// NPC dies, behave.
	/// </summary>
	/// <param name="killer">Killer.</param>
	protected override void OnDeath(Unit killer){
		// Behavior is cleared and the death animation started before the controller is destroyed,
		// and the sound manager is disabled only after the death cry starts.
		base.OnDeath (killer);
		TossOutInventory();
		this.controller.behavior = null;
		controller.DeathAnim();
		if (soundmgr != null) {
			soundmgr.PlayDeath();
			soundmgr.enabled = false;
		}
		Destroy (controller);
		Collider collider = GetComponent<Collider>();
		Destroy (collider);
	}

	public override bool TakeDamage (Unit instigator, float amount)
	{
		// A killing blow is left to the death cry, which a playing clip would otherwise block.
		if (soundmgr != null && Health > amount) {
			soundmgr.PlayStruck();
		}
		return base.TakeDamage (instigator, amount);
	}

	public override bool DoDamage (Unit enemy)
	{
		if (soundmgr != null) {
			soundmgr.PlayAttack();
		}
		return base.DoDamage (enemy);
	}
}
