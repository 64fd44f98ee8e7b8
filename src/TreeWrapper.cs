/*
 * Component holding a tree root; Run copies the debug flag into the tree's variables before
 * running the root.
 */
using UnityEngine;

public abstract class TreeWrapper : MonoBehaviour {

	protected BehaviorNode root;
	public bool debug;

	protected TreeWrapper() {
		
	}
	
	public virtual BehaviorNode.Status Run() {
		SetVariable ("debug", debug);
		return root.Run();
	}
	
	public void SetVariable(string varname, object val) {
		root.SetVariable (varname, val);
	}
}
