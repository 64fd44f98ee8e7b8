/*
 * Holds one player's quests: active Quest objects in a list, and completed and failed quests only
 * as id sets. Quests enter through AddQuest, which loads, checks and starts them. They leave when
 * they report back through QuestCompleted or QuestFailed. GetAllQuests and the iterator rebuild
 * finished quests from their ids.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestLog
{
	public Player owner;

	private List<Quest> quests = new List<Quest> ();
	private HashSet<int> completedQuests = new HashSet<int>();
	private HashSet<int> failedQuests = new HashSet<int>();

	public IEnumerable<Quest> GetQuests()
	{
		// Returns a copy, so callers can iterate while quests complete and remove themselves from
		// the list.
		return quests.ToArray ();
	}
	
	private void AddComplete(List<Quest> allQ, HashSet<int>.Enumerator iter, bool complete)
	{
		// The first pass reads Current before any MoveNext and skips id 0; each later id is loaded
		// and flagged as forced complete or failed.
		do
		{
			int questId = iter.Current;
			
			if (questId != 0)
			{
				Quest quest = QuestLoader.LoadQuest (questId);
				if (complete)
				{
					quest.ForceComplete ();
				}
				else
				{
					quest.ForceFail ();
				}
				allQ.Add (quest);
			}
		} while (iter.MoveNext());
	}
	
	public List<Quest> GetAllQuests()
	{
		HashSet<int>.Enumerator iter = completedQuests.GetEnumerator ();

		
		List<Quest> allQ = new List<Quest> ();
		// Order is active, then completed, then failed; finished entries are new instances on each
		// call.
		allQ.AddRange (quests);
		
		AddComplete (allQ, iter, true);
		iter = failedQuests.GetEnumerator ();
		AddComplete (allQ, iter, false);
		
		return allQ;
	}

	public bool HasQuest(int questId)
	{
		foreach(Quest q in quests)
		{
			if(q.Id == questId)
			{
				return true;
			}
		}
		return false;
	}

	public void AddQuest(int questId)
	{
		Quest q = QuestLoader.LoadQuest(questId);

		if (q == null)
		{
			Debug.LogError("Quest {" + questId + "} probably does not exist.");
			return;
		}

		// Must be set before RequirementsMet, which reads the log.
		q.questLog = this;

		if (!q.RequirementsMet())
		{
			Debug.Log("Quest {" + questId + "}: Requirements not met.");
			return;
		}

		quests.Add (q);
		Debug.Log(string.Format ("Quest {0} added to quest log.", questId));
		
		// Listeners hear of the quest before OnStart subscribes its own handlers.
		EventDispatcher.EventQuestAccepted(owner, q);
		q.OnStart();
	}

	public void QuestCompleted(Quest q)
	{
		Debug.Log("Quest completed: " + q.Id);
		completedQuests.Add(q.Id);
		
		EventDispatcher.EventQuestCompleted(owner, q);

		// Removed after the event, so during it the quest is both active and in the completed set.
		quests.Remove(q);
	}
	
	public void QuestFailed(Quest q)
	{
		Debug.Log("Quest failed: " + q.Id);
		failedQuests.Add(q.Id);
		
		EventDispatcher.EventQuestCompleted(owner, q);
		
		quests.Remove(q);
	}

	public bool IsQuestCompleted(int id)
	{
		return completedQuests.Contains(id);
	}

	public bool IsQuestFailed(int id)
	{
		return failedQuests.Contains(id);
	}

	public QuestIterator GetQuestIterator()
	{
		return new QuestIterator( GetAllQuests() );
	}

	public class QuestIterator
	{
		private List<Quest> questsList;
		private int current = -1;

		public QuestIterator(List<Quest> quests)
		{
			questsList = quests;
			if (quests.Count > 0)
			{
				current = 0;
			}
		}

		public bool HasActiveQuests()
		{
			return current != -1;
		}

		public bool HasNext()
		{
			// With 3 quests, HasNext is false at index 2; Next and Previous don't check bounds, so
			// callers test first.
			return current != -1 && current < questsList.Count - 1;
		}
		
		public bool HasPrevious()
		{
			return current > 0;
		}
		
		public Quest Next()
		{
			return questsList [++current];
		}
		
		public Quest Current()
		{
			return questsList [current];
		}
		
		public Quest Previous()
		{
			return questsList [--current];
		}

	}
}
