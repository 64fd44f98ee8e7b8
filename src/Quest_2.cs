/*
 * Pick-up quest needing one PENDANT item; the text shows the item id and count against pickCount.
 */
using UnityEngine;

public class Quest_2 : PickUpQuest
{
	public override int Id 
	{
		get
		{
			return 2;
		}
	}
	
	public override string Name
	{
		get
		{
			return "Pick up test!";
		}
	}

	public override void OnStart()
	{
		base.OnStart ();
		pickCount = 1;
		itemId = (int) Names.ItemIds.PENDANT;
	}

	public override string GetText()
	{
		return string.Format("item-id_{0} picked up: {1}/{2}", itemId, count, pickCount);
	}
}
