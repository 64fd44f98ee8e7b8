using UnityEngine;

/// <summary>
/// Dialog with "Another" choice about Adiana not arriving home.
/// </summary>
class Dialog_5 : TreeDialog
{

		/// <summary>
		/// Initializes a new instance of the <see cref="Dialog_5"/> class.
		/// </summary>
		public Dialog_5 ()
		{
				questId = 5;
				this.texts [Dialog.TextType.Text] = "Prosím vás, cizinče, neviděl jste na své cestě Adianu? Zrovna na sobě měla zelenou metalízu. Už více jak čtyři dny se pořešuje a nedokážeme ji nikde najít!";
				this.texts [Dialog.TextType.NoActionButtonText] = "Nepomůžu. Netýká se mě to.";
				this.texts [Dialog.TextType.AnotherActionButtonText] = "Proč jste ji nehledali dříve?.";
				this.texts [Dialog.TextType.YesActionButtonText] = "Neviděl jsem ji, ale pomůžu vám hledat.";
				this.texts [Dialog.TextType.LeaveActionButtonText] = "Musím jít.";
				// Called after all texts are set, so the saved copy holds the full start state.
				SaveOriginalTexts ();
		} // Dialog_5
		
		/// <summary>
		/// Checks the requirements.
		/// </summary>
		/// <returns><c>true</c>, if requirements met, <c>false</c> otherwise.</returns>
		public override bool RequirementsMet ()
		{
				// Open only before quest 5 is taken or completed and after quest 4 is completed.
				return !(Talkee as Player).QuestLog.HasQuest (questId) && !(Talkee as Player).QuestLog.IsQuestCompleted (questId) && (Talkee as Player).QuestLog.IsQuestCompleted (4);
		} // RequirementsMet
		
		/// <summary>
		/// Gets the identifier of the dialog.
		/// </summary>
		/// <value>The identifier.</value>
		public override int Id {
				get { return 5; }
		} // Id
		
		/// <summary>
		/// Shoud be executed by any interface after "Yes" button is pressed.
		/// </summary>
		public override void YesAction ()
		{
				base.YesAction ();
				// States: 0 start, 2 after Another, 1 accepted, 3 declined.
				switch (currentState) {
				case 0:
						this.texts [Dialog.TextType.Text] = "To je skvělé! Mockrát vám děkujeme. Naposledy jsme ji viděli, když šla směrem přes most. Taky často chodila k jezeru. Ještě jsme tam nešli, protože se tam poslední dobou objevují vlci.";
						(Talkee as Player).QuestLog.AddQuest (questId);
						currentState = 1;
						break;
				case 2:
						this.texts [Dialog.TextType.Text] = "To je skvělé! Mockrát vám děkujeme. Naposledy jsme ji viděli, když šla směrem přes most. Taky často chodila k jezeru. Ještě jsme tam nešli, protože se tam poslední dobou objevují vlci.";
						(Talkee as Player).QuestLog.AddQuest (questId);
						currentState = 1;
						break;
				}
		} // YesAction
		
		/// <summary>
		/// Shoud be executed by any interface after "Another" button is pressed.
		/// </summary>
		public override void AnotherAction ()
		{
				base.AnotherAction ();
				switch (currentState) {
				case 0:
						this.texts [Dialog.TextType.Text] = "Ona se často vytrácí na den nebo dva, tak jsme tomu nepřikládali větší důležitost, ale takhle dlouho pryč ještě nebyla. Pomůžete nám ji hledat?";
						this.texts [Dialog.TextType.YesActionButtonText] = "Ano.";
						this.texts [Dialog.TextType.NoActionButtonText] = "Ne. Není to moje záležitost.";
						currentState = 2;
						break;
				}
		} // AnotherAction
		
		/// <summary>
		/// Shoud be executed by any interface after "No" button is pressed.
		/// </summary>
		public override void NoAction ()
		{
				base.NoAction ();
				switch (currentState) {
				case 0:
						this.texts [Dialog.TextType.Text] = "Chápu. Máte pravdu. Netýká se vás to. No, kdybyste ji viděl, pošlete ji prosím domů.";
						currentState = 3;
						(Talkee as Player).QuestLog.AddQuest (questId);
						break;
				case 2:
						this.texts [Dialog.TextType.Text] = "Máte pravdu. Neměl jsem vás do toho zatahovat. Omlouvám se. Pokud byste ji viděl, tak ji doveďte domů.";
						currentState = 3;
						(Talkee as Player).QuestLog.AddQuest (questId);
						break;
				}
		} // NoAction
} // Dialog_5
