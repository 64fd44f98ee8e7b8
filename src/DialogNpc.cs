using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Picks the dialog to open for the player, preferring dialogs that carry a quest and whose
/// requirements are met.
/// </summary>
class DialogNpc : InteractiveNpc {

    public List<Names.DIds> dialogIds = new List<Names.DIds>();


    /// <summary>
    /// Tries to find dialog that contains quest.
    /// </summary>
    /// <param name="talker">NPC</param>
    /// <param name="talkee">Player</param>
    /// <returns>First found quest. If no quest is present -1 is returned.</returns>
    private int FindQuestDialog(Unit talker, Unit talkee)
    {
        foreach (var did in dialogIds)
        {
            // Each candidate is loaded fresh and given talker and talkee before its requirements
            // are checked.
            Dialog dialog = DialogLoader.LoadDialog((int)did);
            dialog.Talker = talker;
            dialog.Talkee = talkee;
            if (dialog.HasQuest() && dialog.RequirementsMet())
            {
                return (int)did;
            }
        }
        return -1;
    }


    /// <summary>
    /// Tries to find dialog that is accessible for talker and talkee.
    /// </summary>
    /// <param name="talker">NPC</param>
    /// <param name="talkee">Player</param>
    /// <returns>First accessible dialog without quest. If no such dialog is present -1 is returned.</returns>
    private int FindAccessibleDialog(Unit talker, Unit talkee)
    {
        foreach (var did in dialogIds)
        {
            Dialog dialog = DialogLoader.LoadDialog((int)did);
            dialog.Talker = talker;
            dialog.Talkee = talkee;
            if (dialog.RequirementsMet() && !dialog.HasQuest())
            {
                return (int)did;
            }
        }
        return -1;
    }


    public override void Interact(Unit other) {
        base.Interact(other);
        // The player must be within 5 units or nothing opens, though base.Interact has already
        // fired the interaction event.
        if (unit.Distance(other) >= 5)
            return;
	    // With one dialog it is opened without checking for a quest.
	    if (dialogIds.Count == 1)
	    {
	        Dialog dialog = DialogLoader.LoadDialog((int) dialogIds[0]);
            dialog.Talker = unit;
            dialog.Talkee = other;
            if (dialog.RequirementsMet())
            {
                EventDispatcher.EventDialogOpened(other, unit, dialog);
            }
	    }
	    else
	    {
	        int dialogId = FindQuestDialog(unit, other);
            if (dialogId == -1)
            {
                dialogId = FindAccessibleDialog(unit, other);
            }
            // If neither search finds a dialog, nothing opens.
            if (dialogId == -1)
                return;
            Dialog dialog = DialogLoader.LoadDialog(dialogId);
         
            dialog.Talker = unit;
            dialog.Talkee = other;
            // Requirements are checked again before the dialog is opened.
            if (dialog.RequirementsMet())
            {
                EventDispatcher.EventDialogOpened(other, unit, dialog);
            }
	    }

      
    }

    


}
