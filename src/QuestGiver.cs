using System.Collections.Generic;
using UnityEngine;

public class QuestGiver : InteractiveNpc
{
	public List<Names.QIds> givesQuestIds;
}
