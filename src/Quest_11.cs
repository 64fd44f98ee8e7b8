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
		// Ticks once per dispatched second; the limit of 210 means roughly three and a half
		// minutes.
		EventDispatcher.OnSecondElapsed += NextSecond;
		locationId = Names.LocIds.INFORMATION_BACK_LOCATION;
	}

	void NextSecond ()
	{
		timeLimit--;
		// Reaching the location first unsubscribes only the location handler, so this timer keeps
		// running after completion.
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

	public override bool IsFailed ()
	{
		return failed;
	}
}
