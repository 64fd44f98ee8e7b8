/*
 * Leaf that succeeds only when the named variable exists and Equals the given value; a missing
 * variable or a different value fails.
 */
using UnityEngine;

public class ParamEqualCheck : LeafBehavior {

	private string name; 
	private object eqto;

	public ParamEqualCheck(string name, object eqto) {
		this.name = name;
		this.eqto = eqto;
	}


	public override Status Run() {
		object var = null;
		if (GetVariable<bool>("debug")) Debug.Log ("Checking equal to..");
		if (variables.TryGetValue(name, out var) && var.Equals(eqto) ) {
			return Status.Success;
		}
		if (GetVariable<bool>("debug")) Debug.Log ("False");
		return Status.Failure;

	}

}
