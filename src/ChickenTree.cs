/*
 * Gives the unit a RandomWalk tree with its own variables, built in Awake.
 */
using UnityEngine;

public class ChickenTree : TreeWrapper {

	public float circleRadius = 15;
	public float slackDelay = 3;
	
	void Awake () {
		root = new RandomWalk(GetComponent<Unit>(), circleRadius, slackDelay);
	}
	
}
