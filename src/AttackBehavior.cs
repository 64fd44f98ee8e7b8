using UnityEngine;

/// <summary>
/// Attack behavior.
/// Runs an attack on the desired enemy.
/// The attacker is npc
/// </summary>
public class AttackBehavior : LeafBehavior
{
    NPC unit;
    Unit enemy;
    public AttackBehavior()
    {
    }

    public override Status Run()
    {
        // Reads the blackboard on every run, so a new "enemy" is picked up.
        InitVars();

        if (unit.Attack(enemy))
        {
            return Status.Success;
        }
        return Status.Failure;
    }

    private void InitVars()
    {
        // If "unit" is not an NPC, the as cast leaves unit null.
        this.unit = this.GetVariable<Unit>("unit") as NPC;
        this.enemy = this.GetVariable<Unit>("enemy");
    }
}
