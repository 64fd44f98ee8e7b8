/*
 * Leaf that writes its fixed value under its name in the variables and always succeeds.
 */
using UnityEngine;

public class SetParameter : LeafBehavior {

	private string name;
	private object param;

	public SetParameter(string name, object param) {
		this.name = name;
		this.param = param;
	}

	public override Status Run() {
		variables [name] = param;
		return Status.Success;
	}


}
