/*
 * Builds a quest by reflection from the class named "Quest_" plus its id, or logs and returns
 * null.
 */
using UnityEngine;
using System;

public static class QuestLoader
{
	public static Quest LoadQuest(int questId)
	{
		
		Type type = Type.GetType("Quest_" + questId);
		if (type == null)
		{
			Debug.LogError("Quest id " + questId + " has it's script missing!");
			return null;
		}
		
		return (Quest)Activator.CreateInstance(type);
	}
}
