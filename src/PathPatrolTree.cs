/*
 * Patrol tree that walks a Path. While Halted equals true it sets WaitFor and waits. Otherwise it
 * asks the Path for a new waypoint only when destreached is true, then moves; destreached starts
 * true, so the first run fetches one.
 */
using UnityEngine;

public class PathPatrolTree : ConditionalBehavior {

	public PathPatrolTree(Unit u, Path p) {
		variables = new Variables ();
		variables ["Path"] = p;
		variables ["unit"] = u;
		variables ["destreached"] = true;

		ParamEqualCheck condition = new ParamEqualCheck ("Halted", true);

		Sequence waiter = new Sequence ();
		SetParameter waitSet = new SetParameter ("WaitFor", 1f);
		WaitBehavior wait = new WaitBehavior ();
		waiter.AddChild (waitSet);
		waiter.AddChild (wait);

		Sequence walker = new Sequence ();
		SetNextWaypoint waypoint = new SetNextWaypoint ();
		ConditionalBehavior waypointBranch = new ConditionalBehavior ();
		waypointBranch.SetCondition (new ParamEqualCheck ("destreached", true));
		MoveBehavior move = new MoveBehavior ();
		waypointBranch.SetChildren (waypoint, null);
		walker.AddChild (waypointBranch);
		walker.AddChild (move);

		SetCondition (condition);
		SetChildren (waiter, walker);
		
	}

	public override Status Run() {
		Status retVal = base.Run ();
		// Running is reported as Success, so the caller sees each step as done.
		if (retVal == Status.Running)
			return Status.Success;
		else return retVal;
		
	}


}
