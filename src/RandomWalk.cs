/*
 * Sequence that picks a destination from the unit's position at construction and circleRadius,
 * moves there, then waits slackDelay seconds. One constructor creates its own variable store; the
 * other shares a given one, as EnemyNpcTree does.
 */
using UnityEngine;

public class RandomWalk : Sequence {

	public RandomWalk(Unit u, float circleRadius, float slackDelay) {
		variables = new Variables();
		variables["unit"] = u;
		ConstructChildren (circleRadius, slackDelay);
	}

	public RandomWalk(Variables v, float circleRadius, float slackDelay) {
		variables = v;
		ConstructChildren (circleRadius, slackDelay);
	}
	
	public override Status Run() {
		Status retVal = base.Run ();
		if (retVal == Status.Running)
			return Status.Success;
		else return retVal;
		
	}

	private void ConstructChildren(float circleRadius, float slackDelay) {
		ChooseRandomDestination dest = new ChooseRandomDestination (GetVariable<Unit>("unit").transform.position, circleRadius);
		MoveBehavior move = new MoveBehavior ();
		WaitBehavior wait = new WaitBehavior ();
		// Stored as double because WaitBehavior reads WaitFor as double.
		SetParameter waitSet = new SetParameter ("WaitFor", (double)slackDelay);
		dest.SetParent (this);
		move.SetParent (this);
		waitSet.SetParent (this);
		wait.SetParent (this);
		
		AddChild (dest);
		AddChild (move);
		AddChild (waitSet);
		AddChild (wait);
	}
}
