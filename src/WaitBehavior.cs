/*
 * Leaf that reads WaitFor as a double on its first run and adds frame time on later runs. It
 * succeeds once the time reaches WaitFor, then rearms.
 */
using UnityEngine;

public class WaitBehavior : LeafBehavior {

	public WaitBehavior() {

	}
	private double timePassed;
	private double waitFor;
	private bool fresh = true;

	public override Status Run() {
		if (fresh) {
			waitFor = GetVariable<double> ("WaitFor");
			timePassed = 0;
			fresh = false;
		} else {
			timePassed += Time.deltaTime;
		}

		if (timePassed >= waitFor) {
			fresh = true;
			return Status.Success;
		}


		return Status.Running;

	}
	
}
