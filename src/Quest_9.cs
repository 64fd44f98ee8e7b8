/*
 * Timed reach-location quest for SECOND_VILLAGE_LOCATION. Each OnSecondElapsed tick takes one from
 * 333, and at zero the quest fails through OnFailBase. Reaching the location first completes the
 * quest and stops the countdown.
 */
using UnityEngine;

public class Quest_9 : ReachLocationQuest
{
	private bool failed;
	public float timeLimit = 333.0f;


	public override int Id
	{
		get
		{
			return 9;
		}
	}

	public override string Name
	{
		get
		{
			return "Přiveď pomoc";
		}
	}
	
	public override void OnStart ()
	{
		base.OnStart ();
		EventDispatcher.OnSecondElapsed += NextSecond;
		locationId = Names.LocIds.SECOND_VILLAGE_LOCATION;
	}

	void NextSecond ()
	{
		timeLimit--;
		if(timeLimit <= 0)
		{
			failed = true;
			OnFailBase();
			// Unsubscribed after failing so the countdown, now at zero or below, doesn't fail the
			// quest again.
			EventDispatcher.OnSecondElapsed -= NextSecond;
		}
	}
	
	public override string GetText()
	{
		return "Adaině se přitížilo. Doběhni do druhé vesnice pro pomoc.";
	}

	/// <summary>
	/// The timer stops with the quest, so a quest completed in time can't fail afterwards.
	/// </summary>
	protected override void OnComplete ()
	{
		EventDispatcher.OnSecondElapsed -= NextSecond;
		base.OnComplete ();
	}

	public override bool IsFailed ()
	{
		return failed;
	}

}
