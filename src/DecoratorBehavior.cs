/*
 * Base for nodes that wrap exactly one child. SetChild attaches it, SetParent passes the shared
 * dictionary down to it, and Print draws it as this node's only branch.
 */
using UnityEngine;

public abstract class DecoratorBehavior : BehaviorNode
{
    protected BehaviorNode child;

    protected DecoratorBehavior ()
    {
    }

    public override void SetParent(BehaviorNode other)
    {
        base.SetParent(other);
        if (child != null)
        {
            child.SetParent(this);
        }
    }

    public void SetChild(BehaviorNode node)
    {
        child = node;
        // The child must not be null, since it is attached at once.
        child.SetParent(this);
    }

    public override string Print(string prefix, bool isTail)
    {
        string str = prefix + (isTail ? "└── " : "├── ") + ToString() + "\n";
        if (child != null)
        {
            str += child.Print(prefix + (isTail ? "    " : "│   "), true);
        }
        return str;
    }
}
