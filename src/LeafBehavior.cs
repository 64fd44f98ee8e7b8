/*
 * Base for nodes with no children.
 */
using UnityEngine;

public abstract class LeafBehavior : BehaviorNode
{
    protected LeafBehavior ()
    {
    }
}
