/*
 * Timed reach-location quest for INFORMATION_BACK_LOCATION. A per-second countdown from 210 fails
 * the quest through OnFailBase when it reaches zero. Reaching the location first completes the
 * quest and stops the countdown.
 */
using UnityEngine;

public class Quest_11 : ReachLocationQuest
{
	private bool failed;
	public float timeLimit = 210.0f;

	
	public override int Id
	{
		get
		{
			return 11;
		}
	}
	
	public override string Name
	{
		get
		{
			return "Nové informace";
		}
	}

	public override void OnStart ()
	{
		base.OnStart ();
		EventDispatcher.OnSecondElapsed += NextSecond;
		locationId = Names.LocIds.INFORMATION_BACK_LOCATION;
	}

	void NextSecond ()
	{
		// Each OnSecondElapsed tick takes one, so starting from 210 the quest fails on the 210th
		// tick.
		timeLimit--;
		if(timeLimit <= 0)
		{
			failed = true;
			OnFailBase();
			EventDispatcher.OnSecondElapsed -= NextSecond;
		}
	}
	
	public override string GetText()
	{
		return "Zjistil jsi, že je možné zálohovat Adianin systém a nahrát ho do nového těla. Může se ale stát, že data budou poškozená postupujím reznutím.";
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
