/*
 * Gives the unit an EnemyNpcTree with evading on, built in Awake.
 */
using UnityEngine;

public class WolfTree : TreeWrapper {
	
	public float circleRadius = 20;
	public float slackDelay = 1;
	
	void Awake () {
		root = new EnemyNpcTree(GetComponent<Unit>(), true, circleRadius, slackDelay);
		root.PrintTree();
	}
	

}
