/*
 * Reach-location quest for LOC_SCOUT_HOUSE; the text has no placeholder, so locationId never
 * appears in it.
 */
using UnityEngine;

public class Quest_3 : ReachLocationQuest
{
	public override int Id 
	{
		get
		{
			return 3;
		}
	}
	
	public override string Name
	{
		get
		{
			return "Reach location quest";
		}
	}

	public override void OnStart()
	{
		base.OnStart ();
		locationId = Names.LocIds.LOC_SCOUT_HOUSE;
	}
	
	public override string GetText()
	{
		return string.Format("Scout the house", locationId);
	}
}
