using UnityEngine;

/// <summary>
/// Another dialog with "Another" button - shows engineer informing about second unit.
/// </summary>
class Dialog_11 : TreeDialog
{
		/// <summary>
		/// Initializes a new instance of the <see cref="Dialog_11"/> class.
		/// </summary>
		public Dialog_11 ()
		{
				this.questId = 12;
				SetDialogs ();
		} // Dialog_11
		
		/// <summary>
		/// Sets the possible texts to all dialogs.
		/// </summary>
		public void SetDialogs ()
		{
				// Starts from a clean set of buttons, then offers Yes, No and Another with no
				// Leave.
				NullText ();
				this.texts [Dialog.TextType.Text] = "Kde je ten inženýr? Zjistil jsi alespoň něco?";
				this.texts [Dialog.TextType.LeaveActionButtonText] = null;
				this.texts [Dialog.TextType.AnotherActionButtonText] = "Ano, stačí překopírovat její systém do nového těla.";
				this.texts [Dialog.TextType.YesActionButtonText] = "Ano, mělo by stačit překopírovat její systém, ale data mohou být nenávratně poškozená.";
				this.texts [Dialog.TextType.NoActionButtonText] = "Ne, nic jsem nezjistil.";
				
		} // SetDialogs
		
		/// <summary>
		/// Shoud be executed by any interface after "Yes" button is pressed.
		/// </summary>
		public override void YesAction ()
		{
				base.YesAction ();
				(Talkee as Player).QuestLog.AddQuest (questId);
				this.texts [Dialog.TextType.Text] = "To je dobré vědět. Děkuji, že jsi nás varoval.";
				this.texts [Dialog.TextType.LeaveActionButtonText] = "Sbohem.";
				// All three answers activate the object tagged "Fire", so it must exist in the
				// scene.
				GameObject.FindGameObjectWithTag ("Fire").SetActiveRecursively (true);
		} // YesAction
		
		/// <summary>
		/// Shoud be executed by any interface after "Another" button is pressed.
		/// </summary>
		public override void AnotherAction ()
		{
				base.AnotherAction ();
				(Talkee as Player).QuestLog.AddQuest (questId);
				this.texts [Dialog.TextType.Text] = "Skvěle. Hned se do toho pustíme.";
				this.texts [Dialog.TextType.LeaveActionButtonText] = "Sbohem.";
				GameObject.FindGameObjectWithTag ("Fire").SetActiveRecursively (true);
		} // AnotherAction
		
		/// <summary>
		/// Shoud be executed by any interface after "No" button is pressed.
		/// </summary>
		public override void NoAction ()
		{
				base.NoAction ();
				this.texts [Dialog.TextType.Text] = "Nedá se nic, dělat. Udělal jsi pro nás už víc než dost.";
				this.texts [Dialog.TextType.LeaveActionButtonText] = "Sbohem.";
				GameObject.FindGameObjectWithTag ("Fire").SetActiveRecursively (true);
		} // NoAction
		
		/// <summary>
		/// Checks the requirements.
		/// </summary>
		/// <returns><c>true</c>, if requirements met, <c>false</c> otherwise.</returns>
		public override bool RequirementsMet ()
		{
				// Reads the quest log from the object tagged "Player", not from Talkee.
				return base.RequirementsMet () && GameObject.FindGameObjectWithTag ("Player").GetComponent<Player> ().QuestLog.IsQuestCompleted (11);
		} // RequirementsMet
		
		/// <summary>
		/// Gets the identifier of the dialog.
		/// </summary>
		/// <value>The identifier.</value>
		public override int Id {
				get { return 11; }
		} // Id
} // Dialog_11
