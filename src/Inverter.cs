/*
 * Decorator that swaps the child's Success and Failure. Running is passed through as it is.
 */
using UnityEngine;

public class Inverter : DecoratorBehavior
{

	public Inverter ()
	{
    }

    public override Status Run()
    {
        Status childRun = this.child.Run();
        if (childRun == Status.Failure)
        {
            return Status.Success;
        }
        if (childRun == Status.Success)
        {
            return Status.Failure;
        }
        return childRun;
    }
}
