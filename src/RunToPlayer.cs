/*
 * Leaf that sets the enemy variable to the scene's Player and returns the status of an inner
 * RunToEnemyRange, which it re-parents on each run.
 */
using UnityEngine;

public class RunToPlayer : LeafBehavior {

	private Vector3 realDest;
	private RunToEnemyRange ranger;

	public RunToPlayer() {
		ranger = new RunToEnemyRange ();
		ranger.SetParent (this);
		
	}

	public override Status Run() {
		ranger.SetParent (this);
		if (GetVariable<bool>("debug"))Debug.Log("Running to player after action");
		Unit unit = GetVariable<Unit> ("unit");
		Unit player = GameObject.FindObjectOfType<Player> ();
		variables ["enemy"] = player;
		return ranger.Run ();
	}
	
}
