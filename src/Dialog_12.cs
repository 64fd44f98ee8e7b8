using UnityEngine;

/// <summary>
/// Dying robot dialog.
/// </summary>
class Dialog_12 : Dialog
{
		/// <summary>
		/// Initializes a new instance of the <see cref="Dialog_12"/> class.
		/// </summary>
		public Dialog_12 ()
		{
				SetDialogs ();
		} // Dialog_12
		
		/// <summary>
		/// Sets the possible texts to all dialogs.
		/// </summary>
		public void SetDialogs ()
		{
				// No Leave button at first; the player must pick one of the two replies.
				NullText ();
				this.texts [Dialog.TextType.Text] = "Nedokázal jsem je zachránit. Bůh mě trestá za to, že jsem myslel, že je všechny dokážu zachránit, že jsem všemocný.";
				this.texts [Dialog.TextType.LeaveActionButtonText] = null;
				this.texts [Dialog.TextType.AnotherActionButtonText] = "Nikdo není všemocný. Dělal jste, co jste mohl.";
				this.texts [Dialog.TextType.YesActionButtonText] = "Alespoň jste mi pomohl zachránit jednu osobu.";
		} // SetDialogs
		
		/// <summary>
		/// Shoud be executed by any interface after "Yes" button is pressed.
		/// </summary>
		public override void YesAction ()
		{
				// Either reply ends with a single Leave button.
				NullText ();
				this.texts [Dialog.TextType.Text] = "Za to jsem velice vděčný. Alespoň budu moci zemřít v pokoji. Ještě kdybych tak věděl, jestli byl způsob, jak je zachránit.";
				this.texts [Dialog.TextType.LeaveActionButtonText] = "(šeptem) Sejdeme se v křemíkovém nebi.";
		} // YesAction
		
		/// <summary>
		/// Shoud be executed by any interface after "Another" button is pressed.
		/// </summary>
		public override void AnotherAction ()
		{
				NullText ();
				this.texts [Dialog.TextType.Text] = "Ale ani to nestačilo. Nikdy jsem neviděl cokoli podobného. Alespoň se s tím nemusím příliš trápit. Sám dlouho nevydržím. Přál bych si pouze vědět, jestli byl způsob, jak je zachránit.";
				this.texts [Dialog.TextType.LeaveActionButtonText] = "(šeptem) Sejdeme se v křemíkovém nebi.";
		} // AnotherAction
		
		/// <summary>
		/// Shoud be executed by any interface after "Leave" button is pressed.
		/// </summary>
		public override void LeaveAction ()
		{
				base.LeaveAction ();
				// The talker dies only after the dialog-closed event has fired.
				Talker.Die (Talker);
		} // LeaveAction
		
		/// <summary>
		/// Checks the requirements.
		/// </summary>
		/// <returns><c>true</c>, if requirements met, <c>false</c> otherwise.</returns>
		public override bool RequirementsMet ()
		{
				return base.RequirementsMet () && GameObject.FindGameObjectWithTag ("Player").GetComponent<Player> ().QuestLog.IsQuestCompleted (11);
		} // RequirementsMet
		
		/// <summary>
		/// Gets the identifier of the dialog.
		/// </summary>
		/// <value>The identifier.</value>
		public override int Id {
				get { return 12; }
		} // Id
		
		/// <summary>
		/// Checks whether the dialog contains any quests.
		/// </summary>
		/// <returns><c>true</c>, if so, <c>false</c> otherwise.</returns>
		public override bool HasQuest ()
		{
				// Reports a quest even though no quest id is set here.
				return true;
		} // HasQuest
} // Dialog_12
