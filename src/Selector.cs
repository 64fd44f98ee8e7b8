/*
 * Selector that runs its children in order, resuming at the child that last returned Running. A
 * Success returns Success at once, and a Failure moves on to the next child. It returns Failure
 * only after every child has failed, and rewinds to the first child in both cases.
 */
using UnityEngine;

public class Selector : CompositeBehavior {

	
	private int nodeIndex;
	
	private BehaviorNode node;
	
	public Selector() {
		
	}
	
	public override Status Run() {
		if (this.node == null) {
			this.node = this.children[0];
			this.nodeIndex = 0;
		} 

		while(true) {
			Status status = this.node.Run();
			if (status == Status.Running) {
				return Status.Running;
			} else if (status == Status.Failure) {
				if (!this.NextNode()) {
					this.Reset();
					return Status.Failure;
				}
			} else {
				this.Reset();
				return Status.Success;
			}
		}
	}
	
	public void Reset() {
		this.nodeIndex = 0;
		this.node = this.children[this.nodeIndex];
	}
	
	private bool NextNode() {
		++this.nodeIndex;
		if (this.nodeIndex < this.children.Count) {
			this.node = this.children[this.nodeIndex];
			return true;
		} 
		return false;
	}
}
