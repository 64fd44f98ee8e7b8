/*
 * Leaf that re-reads unit, attack range, controller and enemy on every run. It steers toward the
 * enemy, or toward the home variable when there is none, and keeps returning Running until it is
 * within range.
 */
using UnityEngine;

public class RunToEnemyRange : LeafBehavior {

	
	private float range;
	private Unit unit;
	private NpcController controller;
	private Unit enemy;

	public RunToEnemyRange() {

	}

	void InitPrivates() {
		unit = GetVariable<Unit> ("unit");
		range = unit.GetComponent<NPC> ().AttackRange;
		controller = unit.GetComponent<NpcController> ();
		enemy = GetVariable<Unit> ("enemy");
	}

	public override Status Run() {
		InitPrivates ();
		Vector3 moveTo;
		if (enemy != null) {
			moveTo = enemy.transform.position;
		} else {
			moveTo = GetVariable<Vector3>("home");
		}
		if (GetVariable<bool>("debug")) Debug.Log("Running to enemy range "+moveTo);
		controller.MoveTo (moveTo);
		// Once the remaining distance is below AttackRange, the unit is sent to its own position
		// so it stops advancing, and the leaf succeeds.
		if (controller.RemainingDistance() < range) {
			if (GetVariable<bool>("debug"))Debug.Log("At enemy range according to Remaining Distance!");
			controller.MoveTo(unit.transform.position);
			return Status.Success;

		}
		if (GetVariable<bool>("debug")) Debug.Log ("Running to enemy.");
		return Status.Running;
	}
	
}
