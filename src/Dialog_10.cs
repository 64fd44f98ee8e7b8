using UnityEngine;

/// <summary>
/// Dialog with "Another" choice - an engineer checking the health of second unit.
/// </summary>
class Dialog_10 : TreeDialog
{
		/// <summary>
		/// Initializes a new instance of the <see cref="Dialog_10"/> class.
		/// </summary>
		public Dialog_10 ()
		{
				this.questId = 11;
				SetDialogs ();
		} // Dialog_10
		
		/// <summary>
		/// Sets the possible texts to all dialogs.
		/// </summary>
		public void SetDialogs ()
		{
				// NullText followed by a null Leave text leaves Another as the only button at
				// first.
				NullText ();
				this.texts [Dialog.TextType.Text] = "Ty jsi mě sháněl?";
				this.texts [Dialog.TextType.LeaveActionButtonText] = null;
				this.texts [Dialog.TextType.AnotherActionButtonText] = "Ano, mohl byste jít se mnou? Ve vesnici blízko umírá jedna robotka, potřebujeme vaši pomoc.";
		} // SetDialogs
		
		/// <summary>
		/// Shoud be executed by any interface after "Yes" button is pressed - adds the quest to player.
		/// </summary>
		public override void YesAction ()
		{
				base.YesAction ();
				(Talkee as Player).QuestLog.AddQuest (questId);
				// The quest is added before the dialog closes.
				LeaveAction ();
		} // YesAction
		
		/// <summary>
		/// Shoud be executed by any interface after "Another" button is pressed.
		/// </summary>
		public override void AnotherAction ()
		{
				base.AnotherAction ();
				// The Yes button appears only after Another has been chosen.
				this.texts [Dialog.TextType.Text] = "Nemůžu jít s tebou. Mám tu své vlastní lidi, kterým musím pomoc. Jediný způsob jak ji můžete pomoc, je, že přenesete celý její systém do nového těla. \n ....... \n Ale ani to nemusí pomoc, data mohou být poškozená.";
				this.texts [Dialog.TextType.YesActionButtonText] = "Mockrát vám děkuji, určitě ji zachráníme.";
		} // AnotherAction
		
		/// <summary>
		/// Checks the requirements.
		/// </summary>
		/// <returns><c>true</c>, if requirements met, <c>false</c> otherwise.</returns>
		public override bool RequirementsMet ()
		{
				// Needs quest 9 completed; Talkee must be a Player, otherwise the cast gives null.
				return base.RequirementsMet () && (Talkee as Player).QuestLog.IsQuestCompleted (9);
		} // RequirementsMet
		
		/// <summary>
		/// Gets the identifier of the dialog.
		/// </summary>
		/// <value>The identifier.</value>
		public override int Id {
				get { return 10; }
		} // Id
} // Dialog_10
