/*
 * Reach-location quest completed when the player enters WAREHOUSE_LOCATION; ReachLocationQuest
 * does all the tracking, and this class only configures it in OnStart.
 */
using UnityEngine;

public class Quest_8 : ReachLocationQuest
{
	public override int Id 
	{
		get
		{
			return 8;
		}
	}
	
	public override string Name
	{
		get
		{
			return "Prohlédni skladiště";
		}
	}
	
	public override void OnStart()
	{
		base.OnStart ();
		locationId = Names.LocIds.WAREHOUSE_LOCATION;
	}
	
	public override string GetText()
	{
		return "Donesl jsi zpět součástky pro záchranu Adiany. Zatím čekáš na nové zprávy, proč si tedy neprohlědnout skladiště.";
	}
}
