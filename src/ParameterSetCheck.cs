/*
 * Leaf that succeeds when the named variable is present in the store, whatever its value.
 */
using UnityEngine;

public class ParameterSetCheck : LeafBehavior {

	private string name;

	public ParameterSetCheck(string name) {
		this.name = name;
	}


	public override Status Run() {
		object var = null;
		if (variables.TryGetValue(name, out var)) {
			return Status.Success;
		}
		return Status.Failure;

	}

}
