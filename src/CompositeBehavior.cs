/*
 * Base for nodes with an ordered child list. Children are linked through AddChild. Printing walks
 * the list so the tree renders with box-drawing branches.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class CompositeBehavior : BehaviorNode
{
    protected List<BehaviorNode> children = new List<BehaviorNode>();
    protected CompositeBehavior ()
    {
    }

    // add to a composite node
    public void AddChild(BehaviorNode n)
    {
        children.Add(n);
        // Attaching gives the child this node's current dictionary.
        n.SetParent(this);
    }
    // implement in composites
    public override void SetParent(BehaviorNode other)
    {
        // Relinking every child when this node is reattached keeps the whole subtree on the
        // parent's new dictionary.
        base.SetParent(other);
        if (children != null)
        {
            foreach (BehaviorNode child in children)
            {
                child.SetParent(this);
            }
        }
    }
    public override string Print(string prefix, bool isTail)
    {
        string str = prefix + (isTail ? "└── " : "├── ") + ToString() + "\n";
        // All but the last child print as middle branches, and the last one gets the corner glyph.
        for (int i = 0; i < children.Count - 1; i++)
        {
            str += children[i].Print(prefix + (isTail ? "    " : "│   "), false);
        }
        if (children.Count > 0)
        {
            str += children[children.Count - 1].Print(prefix + (isTail ? "    " : "│   "), true);
        }
        return str;
    }
}
