using System.Collections.Generic;
using UnityEngine;

public class QuestGiver : InteractiveNpc
{
	public List<Names.QIds> givesQuestIds;

	/// <summary>
	/// The interacting player is given every listed quest; the quest log refuses those it can't take.
	/// </summary>
	public override void Interact(Unit other) {
		base.Interact (other);
		foreach (Names.QIds questId in givesQuestIds)
			(other as Player).QuestLog.AddQuest ((int)questId);
	}
}
