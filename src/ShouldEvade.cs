/*
 * Leaf that succeeds when the unit is farther than evadeDist from home. Before succeeding it drops
 * combat and enemy, sets destination to home and sets evading to true.
 */
using UnityEngine;

public class ShouldEvade : LeafBehavior {

	private float evadeDist;

	public ShouldEvade(float dist) {
		evadeDist = dist;

	}

	public override Status Run() {
		Vector3 home = GetVariable<Vector3> ("home");
		Vector3 unitPos = GetVariable<Unit> ("unit").transform.position;
		if ((home - unitPos).magnitude > evadeDist) {
			Debug.Log ("evading");
			UnsetVariable("combat");
			variables ["destination"] = home;
			variables ["evading"] = true;
			UnsetVariable("enemy");
			return Status.Success;
		}

		else return Status.Failure;
	}

}
