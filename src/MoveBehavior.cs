/*
 * Leaf that steers the unit's NpcController toward "destination". It does real work only on every
 * sixth call and reports Running otherwise. It succeeds on arrival and then sets "destreached" and
 * clears "evading". When the target cannot be reached, it picks a new random destination instead.
 */
using UnityEngine;

/// <summary>
/// Move behavior. Uses agent in unit to move.
/// </summary>
public class MoveBehavior : LeafBehavior
{
    private Vector3 realDest;
    /// <summary>
    /// This randomizer is centered on the world origin with radius 20.
    /// </summary>
    private ChooseRandomDestination randomizer = new ChooseRandomDestination(Vector3.zero,20);
    private int counter = 0;
    public MoveBehavior()
	{
	}

    public override Status Run()
    {
        // Calls made while counter is 0 through 4 return Running, and the sixth call resets it and
        // acts.
        if (counter < 5)
        {
            counter++;
            return Status.Running;
        }
        counter = 0;
        Unit unit = this.GetVariable<Unit>("unit");

        Vector3 dest = this.GetVariable<Vector3>("destination");
        NpcController npcController = unit.GetComponent<NpcController>();

        // MoveTo is issued before the reachability check, on every acting call.
        npcController.MoveTo(dest);
        if (this.GetVariable<bool>("debug"))
            Debug.Log(npcController.IsMoving());

        // check if point is reachable here
        // if not choose new destination
        if (!npcController.CanReachPoint(dest))
        {
            if (this.GetVariable<bool>("debug"))
                Debug.Log("Point not reachable!!!");
            // Attaching the randomizer here gives it this tree's dictionary, so its new
            // "destination" is the one read next time. Success is returned whether or not a point
            // was found.
            randomizer.SetParent(this);
            randomizer.Run();
            return Status.Success;
        }
        else
        {
            if (this.GetVariable<bool>("debug"))
                Debug.Log("Point Reachable : " + dest);
        }
            realDest = npcController.GetRealDestination();

        float distance = (float)npcController.AgentDistance();
        if (this.GetVariable<bool>("debug"))
            Debug.Log("Trying to move to " + dest + " distance remaining = " + distance);
        // A remaining agent distance under 0.3 counts as arrival.
        if (distance < 0.3f)
        {
            if (this.GetVariable<bool>("debug"))
                Debug.Log("Dest reached.");
            variables["evading"] = false;
            variables["destreached"] = true;
            return Status.Success;
        }

        return Status.Running;
    }
}
