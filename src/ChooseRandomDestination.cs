/*
 * Leaf that picks a random point in a square around a fixed setpoint and snaps it to the
 * navigation mesh. It stores the point as "destination" only if the unit's NpcController can reach
 * it, and fails otherwise.
 */
using UnityEngine;

/// <summary>
/// Chooses random destination between radius specified in next to setpoint.
/// For testing purposes set setpont where is play area location.
/// </summary>
public class ChooseRandomDestination : LeafBehavior
{
    private Vector3 setpoint;
    private float radius = 20;
	public ChooseRandomDestination (Vector3 setpoint, float radius)
	{
        this.setpoint = setpoint;
        // This replaces the field's initial radius of 20.
        this.radius = radius;
	}

    public override Status Run()
    {
        Unit unit = this.GetVariable<Unit>("unit");
        Vector3 centerPoint = setpoint;

        // With setpoint (0,0,0) and radius 20, x and z each fall in -20..20 while y stays 0.
        Vector3 randomPoint = new Vector3(
            centerPoint.x + Random.Range(-radius, radius),
            centerPoint.y,
            centerPoint.z + Random.Range(-radius, radius));

        NpcController npcController = unit.GetComponent<NpcController>();
        NavMeshHit hit;

        // SamplePosition looks up to 100 units away for the nearest mesh point, and reachability
        // is then checked from that snapped point.
        if (NavMesh.SamplePosition(randomPoint, out hit, 100, -2147483647) && 
            npcController.CanReachPoint(hit.position))
        {
                if(this.GetVariable<bool>("debug"))
                    Debug.Log("Rand = " + randomPoint + " new dest = " + hit.position);
                variables["destination"] = hit.position;
        }
        else
        {
            Debug.Log("Dest not found = " + randomPoint);
            return Status.Failure;
        }

        return Status.Success;
    }
}
