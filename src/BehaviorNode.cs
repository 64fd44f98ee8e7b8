/*
 * Base class for behavior-tree nodes. Each node's Run returns Success, Failure or Running.
 * SetParent links a node to its parent and hands it the parent's Variables dictionary, so every
 * node attached under one root reads and writes the same named values. The variables field is
 * assigned only in SetParent, so GetVariable, SetVariable and the debug setter rely on SetParent
 * having run first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public abstract class BehaviorNode
{
    public class Variables : Dictionary<string, object> { }
    public enum Status : int { Success, Failure, Running };

    private bool _debug;
    public bool debug
    {
        get { return _debug; }
        set { _debug = value; variables["debug"] = _debug; }
    }

    public BehaviorNode parent;
    protected Variables variables;

    public abstract Status Run();
    protected BehaviorNode ()
    {
    }

    protected T GetVariable<T>(string name)
    {
        object value;
        // A missing name logs and yields default(T), such as false for "evading"; a stored value
        // of another type makes the cast throw.
        if (variables.TryGetValue(name, out value))
            return (T)value;
        Debug.Log("VARIABLE \"" + name + "\" NOT FOUND IN CONTEXT!!");
        return default(T);
    }

    protected void UnsetVariable(string name)
    {
        variables.Remove(name);
    }
    // print the tree recursively
    public void PrintTree()
    {
        string str = Print(string.Empty, true);
        Debug.Log(str);
    }
    // implement in derived classes
    public virtual string Print(string prefix, bool isTail)
    {
        // isTail picks the corner glyph for a last sibling and the tee glyph otherwise.
        string str = prefix + (isTail ? "└── " : "├── ") + ToString() + "\n";
        return str;
    }
    // implement in all composites
    // implement in both decorators and DI
    public virtual void SetParent(BehaviorNode other)
    {
        this.parent = other;
        // The child keeps the same dictionary reference as the parent, so a write by either is
        // seen by both.
        this.variables = other.variables;
    }
    public void SetVariable(String varname, object val)
    {
        variables[varname] = val;
    }
}
