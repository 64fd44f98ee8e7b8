using UnityEngine;

public class EnemyNpcTree : Sequence {

	/// <summary>
	/// evade picks the distance that triggers a return home: 50 when true, otherwise unreachable.
	/// </summary>
	public EnemyNpcTree(Unit u, bool evade, float circleRadius, float slackDelay) {
		variables = new Variables();
		variables["unit"] = u;
		variables["destination"] = u.transform.position;
		variables["evading"] = false;

		// The patrol uses the same variable dictionary, so its destination and "unit" are shared
		// with the combat nodes.
		RandomWalk patrol = new RandomWalk(variables, circleRadius, slackDelay);
		Sequence sequence1 = new Sequence ();
		Sequence innerSequence = new Sequence ();

		innerSequence.AddChild (new MoveBehavior ());
		innerSequence.AddChild (patrol);






		RunToEnemyRange moveTo = new RunToEnemyRange ();
		AttackBehavior attack = new AttackBehavior ();



		sequence1.AddChild (moveTo);
		sequence1.AddChild (attack);

		CheckForEnemies enemyCheck = new CheckForEnemies ();
		// Enemy found: move into range and attack; otherwise wander.
		ConditionalBehavior sequence2 = new ConditionalBehavior ();
		sequence2.SetCondition (enemyCheck);
		sequence2.SetChildren (sequence1, innerSequence);

		// Already in combat: go home when too far from it, else keep moving into range and
		// attacking.
		ConditionalBehavior sequence3 = new ConditionalBehavior ();
		sequence3.SetCondition (new ShouldEvade(evade ? 50f : float.MaxValue));
		sequence3.SetChildren (innerSequence, sequence1);

		// The top branch depends on whether "combat" has been set by any node.
		ConditionalBehavior sequence4 = new ConditionalBehavior ();
		sequence4.SetCondition (new ParameterSetCheck("combat"));
		sequence4.SetChildren (sequence3, sequence2);

		AddChild (sequence4);

	}

	public override Status Run () {
		Status retVal = base.Run ();
		if (GetVariable<bool>("debug")) Debug.Log ("Enemy status = " +retVal);
		return retVal;
	}

}
