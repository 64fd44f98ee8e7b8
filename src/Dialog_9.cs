using UnityEngine;

/// <summary>
/// Dialog with "Another" choice with engineer telling about the deadly virus in the village.
/// </summary>
class Dialog_9 : TreeDialog
{
		/// <summary>
		/// Initializes a new instance of the <see cref="Dialog_9"/> class.
		/// </summary>
		public Dialog_9 ()
		{
				this.questId = 8;
				SetDialogs ();
		} // Dialog_9
		
		/// <summary>
		/// Sets the possible texts to all dialogs.
		/// </summary>
		public void SetDialogs ()
		{

				NullText ();
				// In state 2 the texts stay cleared apart from the Leave text that NullText sets.
				if (currentState == 2)
						return;
				// The text depends on quest 8: completed, active or not taken yet.
				if (Object.FindObjectOfType<Player> ().QuestLog.IsQuestCompleted (8)) {
						this.texts [Dialog.TextType.Text] = "Naštěstí žije. Dozvěděli jsme se, co se jí stalo. Prý byla ve vedlejší vesnici a právě tam se nakazila. Raději tam nechoď. No, za život to není nic moc, ale je to vše co máme.";
						this.texts [Dialog.TextType.LeaveActionButtonText] = "Měl bych jít.";
						this.texts [Dialog.TextType.AnotherActionButtonText] = "Nemyslím, že bych se měl bát. Mám poctivé nerezové pláty.";
				} else if (Object.FindObjectOfType<Player> ().QuestLog.HasQuest (8)) {
						this.texts [Dialog.TextType.Text] = "Porozhlédni se ve skladišti, já musím odnést ty součástky.";
						this.texts [Dialog.TextType.LeaveActionButtonText] = "Už jdu.";
				} else {
						this.texts [Dialog.TextType.Text] = "Skvělé. Také jsme něco sehnali. Dej mi chvíli, ať ty kusy šrotu můžu odnést. Zatím se rozhlédni po našem skladišti a vem si tam co budeš chtít.";
						this.texts [Dialog.TextType.YesActionButtonText] = "Porozhlédnu se tam.";
				}
		} // SetDialogs
		
		/// <summary>
		/// Shoud be executed by any interface after "Yes" button is pressed.
		/// </summary>
		public override void YesAction ()
		{
				base.YesAction ();
				// State 0 takes quest 8; state 1 ends the visit and adds quest 9.
				if (currentState == 0) {
						(Talkee as Player).QuestLog.AddQuest (questId);
						LeaveAction ();
				} else if (currentState == 1) {
						currentState = 2;
						NullText ();
						this.texts [Dialog.TextType.LeaveActionButtonText] = null;
						this.texts [Dialog.TextType.Text] = "Jsme ti nesmírně zavázáni. kdybys potřeboval kdykoli pomoc, přijď. Ale teď utíkej, nemáš moc času. Sháněj se po Neillovi.";
						this.texts [Dialog.TextType.LeaveActionButtonText] = "Tak já běžím.";
						(Talkee as Player).QuestLog.AddQuest (9);
				}
		} // YesAction
		
		/// <summary>
		/// Shoud be executed by any interface after "Another" button is pressed.
		/// </summary>
		public override void AnotherAction ()
		{
				base.AnotherAction ();
				// In state 0 the reward is paid once and the state moves to 1, so a second press
				// cannot pay again.
				if (currentState == 0) {
						(Talkee as Player).money += 5000;
						GameGui.DisplayText ("Získáno 5000 šroťáků.", 10f);
						NullText ();
						this.texts [Dialog.TextType.Text] = ".......";
						currentState = 1;
						this.texts [Dialog.TextType.AnotherActionButtonText] = "Co se děje?";
						
				} else if (currentState == 1) {
						this.texts [Dialog.TextType.Text] = "Najednou se jí přitížilo. Vůbec netušíme proč! Možná bychom mohli získat pomoc ve vedlejší vesnici, mají tam inženýra. Ale pokud tam někdo půjde, tak je šance, že se také nakazí a nemoc rozšíří.";
						this.texts [Dialog.TextType.YesActionButtonText] = "Já tam zajdu, mně nic nehrozí.";
						this.texts [Dialog.TextType.NoActionButtonText] = "Nenápadně odejít...";
				}
		} // AnotherAction
		
		/// <summary>
		/// Checks the requirements.
		/// </summary>
		/// <returns><c>true</c>, if requirements met, <c>false</c> otherwise.</returns>
		public override bool RequirementsMet ()
		{
				// Open only before quest 9 is taken or completed and after quest 7 is completed.
				return !(Talkee as Player).QuestLog.HasQuest (9) && !(Talkee as Player).QuestLog.IsQuestCompleted (9) && (Talkee as Player).QuestLog.IsQuestCompleted (7);
		} // RequirementsMet
		
		/// <summary>
		/// Gets the identifier of the dialog.
		/// </summary>
		/// <value>The identifier.</value>
		public override int Id {
				get { return 9; }
		} // Id
} // Dialog_9
