using UnityEngine;

/// <summary>
/// Base for quests finished by the player entering a location. OnStart subscribes to location
/// events, a Player reaching locationId sets reached and runs CheckComplete, and OnComplete
/// unsubscribes. Subclasses set locationId in their own OnStart.
/// </summary>
public abstract class ReachLocationQuest : Quest
{
	protected Names.LocIds locationId;
	protected bool reached;

	protected ReachLocationQuest()
	{
	}

	public override void OnStart()
	{
		base.OnStart ();
		EventDispatcher.OnLocationReached += ProcessLocation;
	}

	void ProcessLocation (Unit instigator, int locId)
	{
		if (instigator is Player && locationId == (Names.LocIds)(locId)) 
		{
			reached = true;
			CheckComplete();
		}
	}

	protected override void OnComplete ()
	{
		EventDispatcher.OnLocationReached -= ProcessLocation;
		base.OnComplete ();
	}

	public override bool IsComplete ()
	{
		return reached;
	}
	
	public override bool IsFailed ()
	{
		return false;
	}
}
