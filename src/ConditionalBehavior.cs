/*
 * Node that runs a condition node and then branches on its result. Success runs the true child.
 * Failure runs the false child, or counts as Success when there is none. Running is returned
 * unchanged, so neither child runs that tick. SetCondition and SetChildren attach their nodes to
 * this one, and SetParent repasses the shared dictionary to all three.
 */
using UnityEngine;

public class ConditionalBehavior : BehaviorNode
{
    protected BehaviorNode conditionEvaluator;

    protected BehaviorNode childTrue;
    protected BehaviorNode childFalse;
	public ConditionalBehavior ()
	{
	}

    public override void SetParent(BehaviorNode other)
    {
        // Each non-null attached node is relinked so all three follow this node onto the new
        // dictionary.
        base.SetParent(other);
        if (conditionEvaluator != null)
        {
            conditionEvaluator.SetParent(this);
        }
        if (childTrue != null)
        {
            childTrue.SetParent(this);
        }
        if (childFalse != null)
        {
            childFalse.SetParent(this);
        }
    }

    public override Status Run()
    {
        // Run has no null checks, so a condition and a true child must be set before the first
        // Run.
        Status status = conditionEvaluator.Run();
        if (status == Status.Success)
            return childTrue.Run();
        else if (status == Status.Failure)
        {
            if (childFalse != null)
                return childFalse.Run();
            // Without a false child, a failed condition still makes this node succeed.
            return Status.Success;
        }
        return status;
    }

    public void SetCondition(BehaviorNode cond)
    {
        conditionEvaluator = cond;
        cond.SetParent(this);
    }

    public void SetChildren(BehaviorNode nodeTrue, BehaviorNode nodeFalse)
    {
        childTrue = nodeTrue;
        childFalse = nodeFalse;
        // Either child may be null, and null ones are skipped when attaching.
        if (childTrue != null)
        {
            childTrue.SetParent(this);
        }
        if (childFalse != null)
        {
            childFalse.SetParent(this);
        }
    }

    public override string Print(string prefix, bool isTail)
    {
        string str = prefix + (isTail ? "└── " : "├── ") + ToString() + "\n";
        if (childTrue != null)
        {
            // Each child's result is built the same way and appended in turn, true child first.
            str += childTrue.Print(prefix + (isTail ? "    " : "│   "), true);
        }
        if (childFalse != null)
        {
            str += childFalse.Print(prefix + (isTail ? "    " : "│   "), true);
        }
        return str;
    }
}
