/*
 * Reach-location quest completed when the player enters LOC_GET_TO_1_VILLAGE; the format string
 * has no placeholder, so locationId is left out.
 */
using UnityEngine;

public class Quest_4 : ReachLocationQuest
{
	public override int Id 
	{
		get
		{
			return 4;
		}
	}
	
	public override string Name
	{
		get
		{
			return "První vesnice!";
		}
	}

	public override void OnStart()
	{
		base.OnStart ();
		locationId = Names.LocIds.LOC_GET_TO_1_VILLAGE;
	}
	
	public override string GetText()
	{
		return string.Format("Doraž do vesnice. Leží kousek za ohybem cesty.", locationId);
	}
}
