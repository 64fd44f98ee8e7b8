/*
 * Leaf that reads the named variable as a MonoBehaviour and copies its current position into
 * destination, then succeeds.
 */
using UnityEngine;

public class SetTransformDestination : LeafBehavior {

	private  Vector3 realDest;
	private string var;

	public SetTransformDestination(string objectName) {
		this.var = objectName;
		
	}
	
	public override Status Run() {
		MonoBehaviour obj = GetVariable<MonoBehaviour> (this.var);
		variables ["destination"] = obj.transform.position;
		return Status.Success;
	}
}
