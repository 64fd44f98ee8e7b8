/*
 * Kill-counting quest that starts listening for kills in OnStart. It counts each kill where a
 * Player kills the NPC whose Id equals npcId, shows progress and checks completion. OnComplete
 * unsubscribes; the quest completes at killCount and never fails.
 */
using UnityEngine;

public abstract class KillQuest : Quest {

    protected int count = 0;
    protected int npcId;
    protected int killCount = 1;

    public override void OnStart()
    {
        base.OnStart();
        EventDispatcher.OnKill += ProcessKill;
    }

    private void ProcessKill(Unit killer, Unit victim)
    {
        Debug.Log("Process kill");
        if (killer as Player && victim as NPC != null && (victim as NPC).Id == npcId)
        {
            count++;
            GameGui.DisplayText(string.Format("Zabito {0} z {1}.", count, killCount), 10);
            CheckComplete();
        }
    }

    protected override void OnComplete()
    {
        EventDispatcher.OnKill -= ProcessKill;
        base.OnComplete();
    }
    public override bool IsComplete()
    {
        return (count >= killCount);
    }

    public override bool IsFailed()
    {
        return false;
    }
}
