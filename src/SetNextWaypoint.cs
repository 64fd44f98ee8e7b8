/*
 * Leaf that asks the Path variable for its next transform, stores that position as destination and
 * clears destreached. A missing path or a null transform fails.
 */
using UnityEngine;

public class SetNextWaypoint : LeafBehavior {


	public SetNextWaypoint() {
		
	}
	
	public override Status Run() {

		Debug.Log ("Acquiring next waypoint.");
		Path path = GetVariable<Path> ("Path");
		if (path == null) {
			Debug.Log ("No path present.");
			return Status.Failure;
		}
		Transform t = path.Next ();
		if (t == null) {
			Debug.Log ("Path.Next returned null.");
			return Status.Failure;
		}
		variables ["destination"] = t.position;
		variables ["destreached"] = false;
		Debug.Log ("Waypoint successfully found.");
		return Status.Success;
	}
}
