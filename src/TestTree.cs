/*
 * Test sequence that sets destination to the scene objects Point1 and Point2 in turn, moving after
 * each; the same MoveBehavior instance runs both moves.
 */
using UnityEngine;

public class TestTree : Sequence {

	public TestTree(Unit u) {
		variables = new Variables();
		variables["unit"] = u;
		GameObject point1 = GameObject.Find("Point1");
		GameObject point2 = GameObject.Find("Point2");
		SetParameter set1 = new SetParameter("destination", point1.transform.position);
		SetParameter set2 = new SetParameter("destination", point2.transform.position);
		MoveBehavior move = new MoveBehavior ();
		set1.SetParent (this);
		set2.SetParent (this);
		move.SetParent (this);

		children = new System.Collections.Generic.List<BehaviorNode>();
		children.Add (set1);
		children.Add (move);
		children.Add (set2);
		children.Add (move);
	}
}
