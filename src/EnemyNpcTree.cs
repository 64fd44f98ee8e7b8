/*
 * Builds the combat-or-patrol tree for a hostile NPC, sharing its variable store with the patrol
 * walk. While a combat variable is set, the evade check picks between walking back (move plus
 * patrol) and the chase-and-attack sequence. Without combat, spotting an enemy starts that attack;
 * otherwise the unit patrols.
 */
using UnityEngine;

public class EnemyNpcTree : Sequence {

	public EnemyNpcTree(Unit u, bool evade, float circleRadius, float slackDelay) {
		variables = new Variables();
		variables["unit"] = u;
		variables["destination"] = u.transform.position;
		variables["evading"] = false;

		RandomWalk patrol = new RandomWalk(variables, circleRadius, slackDelay);
		Sequence attackSequence = new Sequence ();
		Sequence innerSequence = new Sequence ();

		innerSequence.AddChild (new MoveBehavior ());
		innerSequence.AddChild (patrol);






		RunToEnemyRange moveTo = new RunToEnemyRange ();
		AttackBehavior attack = new AttackBehavior ();



		attackSequence.AddChild (moveTo);
		attackSequence.AddChild (attack);

		CheckForEnemies enemyCheck = new CheckForEnemies ();
		ConditionalBehavior spottedBranch = new ConditionalBehavior ();
		spottedBranch.SetCondition (enemyCheck);
		spottedBranch.SetChildren (attackSequence, innerSequence);

		ConditionalBehavior evadeBranch = new ConditionalBehavior ();
		// With evade false the limit is float.MaxValue, so no distance from home exceeds it and
		// the branch goes to the attack.
		evadeBranch.SetCondition (new ShouldEvade(evade ? 50f : float.MaxValue));
		evadeBranch.SetChildren (innerSequence, attackSequence);

		ConditionalBehavior combatBranch = new ConditionalBehavior ();
		combatBranch.SetCondition (new ParameterSetCheck("combat"));
		combatBranch.SetChildren (evadeBranch, spottedBranch);

		AddChild (combatBranch);

	}

	public override Status Run () {
		Status retVal = base.Run ();
		if (GetVariable<bool>("debug")) Debug.Log ("Enemy status = " +retVal);
		return retVal;
	}

}
