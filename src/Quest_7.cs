/*
 * Pick-up quest needing four SCRAPS items; the text shows the count collected against pickCount,
 * for example 2/4.
 */
using UnityEngine;

public class Quest_7 : PickUpQuest
{
	public override int Id 
	{
		get
		{
			return 7;
		}
	}
	
	public override string Name
	{
		get
		{
			return "Součástky na opravu";
		}
	}

	public override void OnStart()
	{
		base.OnStart ();
		pickCount =4;
		itemId = (int) Names.ItemIds.SCRAPS;
	}
	
	public override string GetText()
	{
		return string.Format("Součástek sehnáno: {0}/{1}", count, pickCount);
	}
}
