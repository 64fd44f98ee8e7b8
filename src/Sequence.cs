/*
 * Sequence that runs its children in order, resuming at the child that last returned Running. A
 * child's Success moves on to the next child. The sequence succeeds after the last child and fails
 * at the first Failure, rewinding to the first child in both cases.
 */
using UnityEngine;


public class Sequence : CompositeBehavior {

	private int nodeIndex;
	private BehaviorNode node;

	public Sequence() {

	}

	public override Status Run() {
		if (node == null) {
			node = children[0];
			nodeIndex = 0;
		}

		while (true) {
			Status status = node.Run();
			if (GetVariable<bool>("debug"))Debug.Log ("Sequence running child "+nodeIndex+" (type: "+node.GetType()+")");

			if (status == Status.Running) {
				return Status.Running;
			} else if (status == Status.Failure) {
				this.Reset();
				return Status.Failure;
			} else {
				if (!NextNode()) {
					Reset();
					return Status.Success;
				}
			}

		}
	}

	public void Reset() {
		this.nodeIndex = 0;
		this.node = this.children[nodeIndex];
	}

	private bool NextNode() {
		++nodeIndex;
		if (nodeIndex < children.Count) {
			node = children[nodeIndex];
			return true;
		}
		Reset ();
		return false;
	}


}
