/*
 * Leaf that scans a sphere around the "unit" for Player colliders, at most once every eleven
 * calls. On a hit it writes "enemy", "destination", "combat" and "home" to the shared variables
 * and succeeds. Otherwise, or while "evading" is set, it fails.
 */
using UnityEngine;

/// <summary>
/// Checks for enemies
/// check near area for player using senseSphere
/// if player is in area 
/// react on it
/// </summary>
public class CheckForEnemies : LeafBehavior
{
    int counter = 0;
    
    private float senseRadius = 15;
    private float sightRadius = 30;
    private float fov = 60;

    public CheckForEnemies()
    {
    }

    public override Status Run()
    {
        // Calls made while counter is 0 through 9 fail at once, and the eleventh call resets it
        // and scans.
        if (counter < 10)
        {
            counter++;
            return Status.Failure;
        }
        counter = 0;
        Unit unit = this.GetVariable<Unit>("unit");
        Unit enemy = null;


        if (this.GetVariable<bool>("evading"))
            return Status.Failure;

        Collider[] hitColliders = Physics.OverlapSphere(unit.transform.position, senseRadius);
        // When several players overlap, the last collider found wins "enemy".
        foreach (Collider col in hitColliders)
        {
            Player player = null;
            if (col.TryGetComponent<Player>(out player))
            {
                variables["enemy"] = player.GetComponent<Unit>();
                enemy = player;
            }
        }
        if (enemy == null)
        {
            return Status.Failure;
        }
        Debug.Log("Enemy spotted!");
        variables["destination"] = enemy.transform.position;
        variables["combat"] = true;
        variables["home"] = unit.transform.position;
        return Status.Success;
    }

}
