/*
 * Builds a selector for an NPC: when the ActionHappened variable equals true it runs to the player
 * and then into its enemy tree. Otherwise the selector falls through to that same enemy tree
 * alone.
 */
using UnityEngine;

public class ActionRunToPlayerTree : Selector {

	public ActionRunToPlayerTree(Unit u, float circleRadius, float slackDelay) {
		variables = new Variables ();
		variables ["unit"] = u;
		variables ["destination"] = u.transform.position;
		variables ["evading"] = false;

		EnemyNpcTree enemyTree = new EnemyNpcTree (u, false, circleRadius, slackDelay);
		enemyTree.SetParent (this);
		ParamEqualCheck paramCheck = new ParamEqualCheck ("ActionHappened", true);
		RunToPlayer player = new RunToPlayer ();
		Sequence chasePlayer = new Sequence ();
		chasePlayer.AddChild (paramCheck);
		chasePlayer.AddChild (player);
		chasePlayer.AddChild (enemyTree);
		chasePlayer.SetParent (this);
		AddChild (chasePlayer);
		AddChild (enemyTree);

	}

}
