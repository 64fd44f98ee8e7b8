/*
 * Kill quest needing two kills of npc id 0; the text shows count against killCount.
 */
using UnityEngine;

public class Quest_1 : KillQuest
{
	public override int Id 
	{
		get
		{
			return 1;
		}
	}
	
	public override string Name
	{
		get
		{
			return "Kill quest test";
		}
	}

	public override void OnStart()
	{
		base.OnStart ();
		killCount = 2;
		npcId = 0;
	}

	public override string GetText()
	{
		return string.Format("Big bad box killed: {1}/{2}", npcId, count, killCount);
	}
}
