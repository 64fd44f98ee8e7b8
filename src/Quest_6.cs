/*
 * Reach-location quest completed when the player arrives at BRING_BACK_MISSING_PERSON_LOCATION;
 * the base class handles the trigger and completion.
 */
using UnityEngine;

public class Quest_6 : ReachLocationQuest
{
	public override int Id 
	{
		get
		{
			return 6;
		}
	}
	
	public override string Name
	{
		get
		{
			return "Nalezená";
		}
	}

	public override void OnStart()
	{
		base.OnStart ();
		locationId = Names.LocIds.BRING_BACK_MISSING_PERSON_LOCATION;
	}
	
	public override string GetText()
	{
		return "Nalezl jsi pohřešovanou. Dones ji zpátky do vesnice, třeba se ji podaří ještě zachránit.";
	}
}
