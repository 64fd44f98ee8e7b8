using UnityEngine;

public class QuestWolfTree : TreeWrapper {

	public float circleRadius = 15;
	public float slackDelay = 1f;
	
	/// <summary>
	/// The same tree as a wolf, but it chases the player once "ActionHappened" is true, and it
	/// never evades.
	/// </summary>
	void Awake () {
		root = new ActionRunToPlayerTree(GetComponent<Unit>(), circleRadius, slackDelay);
		root.PrintTree ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
