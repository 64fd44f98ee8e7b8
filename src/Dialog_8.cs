using UnityEngine;

/// <summary>
/// Dialog providing second weapon for the Player to the Player.
/// </summary>
class Dialog_8 : TreeDialog
{
		public Weapon weapon;
		private bool refused;

		/// <summary>
		/// Initializes a new instance of the <see cref="Dialog_8"/> class.
		/// </summary>
		public Dialog_8 ()
		{
				this.questId = 7;
				// Finds the first Weapon whose object is named "Wrench"; weapon stays null if none
				// exists.
				Weapon[] weapons = Object.FindObjectsOfType<Weapon> ();
				foreach (Weapon w in weapons) {
						if (w.gameObject.name.Equals ("Wrench")) {
								weapon = w;
								break;
						}
				}
				SetText ();
				SaveOriginalTexts ();
		} // Dialog_8

		/// <summary>
		/// Sets the texts.
		/// </summary>
		private void SetText ()
		{
			
				// Once the quest is taken, only the good-luck text and Leave remain.
				if (Object.FindObjectOfType<Player> ().QuestLog.HasQuest (questId)) {
						this.texts [Dialog.TextType.Text] = "Hodně štěstí při hledání.";
						this.texts [Dialog.TextType.YesActionButtonText] = null;
				} else if (!refused) {
						this.texts [Dialog.TextType.Text] = "Mockrát ti děkuji cizinče. Myslím, že ji dokážeme zachránit, jen bychom potřebovali náhradní součástky na opravu. Mohl bys nám ještě jednou pomoci? Zachránil bys jí život podruhé.";
						this.texts [Dialog.TextType.NoActionButtonText] = "Ne, poraďte si beze mne.";
						this.texts [Dialog.TextType.YesActionButtonText] = "Ano, pomůžu vám.";
				} else
						this.texts [Dialog.TextType.Text] = "Nezdržuj mě. Potřebujeme sehnat součástky.";
				this.texts [Dialog.TextType.LeaveActionButtonText] = "Musím jít.";
		} // SetText
		
		/// <summary>
		/// Checks the requirements.
		/// </summary>
		/// <returns><c>true</c>, if requirements met, <c>false</c> otherwise.</returns>
		public override bool RequirementsMet ()
		{
				// Closed for good after a refusal or once quest 7 is completed; needs quest 6
				// completed.
				return !refused && !(Talkee as Player).QuestLog.IsQuestCompleted (questId) && (Talkee as Player).QuestLog.IsQuestCompleted (6);
		} // RequirementsMet
		
		/// <summary>
		/// Gets the identifier of the dialog.
		/// </summary>
		/// <value>The identifier.</value>
		public override int Id {
				get { return 8; }
		} // Id
		
		/// <summary>
		/// Shoud be executed by any interface after "Yes" button is pressed.
		/// </summary>
		public override void YesAction ()
		{
				base.YesAction ();
				// States: 0 start, 1 accepted, 2 refused.
				switch (currentState) {
				case 0:
						ActivateBoxForPlayer ();
						this.texts [Dialog.TextType.Text] = "Výborně. V lese bys mohl narazit na pár vlků, ze kterých bys mohl potřebné součástky získat. Možná tu bude nebezpečné, ale vypadáš, že to zvládneš. Tento pocitvy kus železa by ti s tím mohl pomoci.";
						(Talkee as Player).QuestLog.AddQuest (questId);
						(Talkee as Player).AddSecondWeapon (weapon);
						GameGui.DisplayText ("Získána nová zbraň.", 10f);
						currentState = 1;
						break;
				}
		} // YesAction
		
		/// <summary>
		/// The carried object is put down and hidden, whichever answer is given.
		/// </summary>
		private void ActivateBoxForPlayer ()
		{
				(Talkee as Player).PutDown ().gameObject.SetActive (false);
		}

		/// <summary>
		/// Shoud be executed by any interface after "No" button is pressed.
		/// </summary>
		public override void NoAction ()
		{
				base.NoAction ();
				switch (currentState) {
				case 0:
						ActivateBoxForPlayer ();
						this.texts [Dialog.TextType.Text] = "Co se dá dělat, snad si poradíme sami.";
						currentState = 2;
						refused = true;
						break;
				}
		} // NoAction
} // Dialog_8
