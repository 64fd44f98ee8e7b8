/*
 * Trigger that gives the entering player the quest for questId once; the added flag makes later
 * entries do nothing.
 */
using UnityEngine;

public class LocationQuestStarter : MonoBehaviour
{
    public Names.QIds questId;
    private bool added = false;

    void OnTriggerEnter(Collider other)
    {
        if (added)
        {
            return;
        }
        Player player = null;
        if (other.TryGetComponent<Player>(out player))
        {
            player.QuestLog.AddQuest((int)questId);
            added = true;
        }
    }
}
