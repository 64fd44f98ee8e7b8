/*
 * Base for dialogs that offer one quest. The dialog shows only if the player neither holds nor has
 * finished the quest, and Yes leaves the dialog and adds the quest.
 */
using UnityEngine;

abstract class QuestDialog : Dialog
{
    
    protected int questId = -1;

    public QuestDialog() : base()
    {
        texts[TextType.LeaveActionButtonText] = "Musím jít.";
        texts[TextType.YesActionButtonText] = "Ano.";
    }

    public override bool RequirementsMet()
    {
        // Talkee must be a Player.
        Player player = (Talkee as Player);
        return !(player.QuestLog.HasQuest(questId) || player.QuestLog.IsQuestCompleted(questId));
    }

    public override bool HasQuest()
    {
        return true;
    }

    public override void YesAction()
    {
        base.LeaveAction();
        Player player = (Talkee as Player);
        player.QuestLog.AddQuest(questId);
    }

}
