using UnityEngine;

/// <summary>
/// Fire help dialog - starts the quest.
/// </summary>
class Dialog_14 : QuestDialog
{
		/// <summary>
		/// Initializes a new instance of the <see cref="Dialog_14"/> class.
		/// </summary>
		public Dialog_14 ()
		{
				this.questId = 13;
				// Only the Leave button is shown.
				NullText ();
				this.texts [Dialog.TextType.Text] = "Výborně, další pomocník. Je potřeba nějak zastavit šířící se oheň, ale nemáme dost lidí. Tak sebou hni a jdi taky hasit.";
				this.texts [Dialog.TextType.LeaveActionButtonText] = "...";
		} // Dialog_14
		
		/// <summary>
		/// Checks the requirements.
		/// </summary>
		/// <returns><c>true</c>, if requirements met, <c>false</c> otherwise.</returns>
		public override bool RequirementsMet ()
		{
				return true;
		} // RequirementsMet
		
		/// <summary>
		/// Shoud be executed by any interface after "Leave" button is pressed.
		/// Adds the quest.
		/// </summary>
		public override void LeaveAction ()
		{
				// The quest is added after the close event, on Leave only.
				base.LeaveAction ();
				(Talkee as Player).QuestLog.AddQuest (questId);
		} // LeaveAction
		
		/// <summary>
		/// Gets the identifier of the dialog.
		/// </summary>
		/// <value>The identifier.</value>
		public override int Id {
				get { return 14; }
		} // Id
} // Dialog_14
