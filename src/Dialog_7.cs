using UnityEngine;

/// <summary>
/// NPC searching for her jewellery - if the Player gives it to her, gets money.
/// </summary>
public class Dialog_7 : Dialog
{
		public 	Player player;
		public Names.ItemIds itemId; 
		private	bool failed;
		private bool completed;

		/// <summary>
		/// Initializes a new instance of the <see cref="Dialog_7"/> class.
		/// </summary>
		public Dialog_7 ()
		{
				player = GameObject.FindGameObjectWithTag ("Player").GetComponent<Player> ();
				itemId = Names.ItemIds.PENDANT;
				// The constructor calls OnOpen so the texts are filled before the first open.
				OnOpen ();
		} // Dialog_7
		
		/// <summary>
		/// Occurs when <see cref="Dialog"/> object is opened.
		/// </summary>
		public override void OnOpen ()
		{
				if (player.QuestLog.IsQuestCompleted (6))
						this.texts [Dialog.TextType.Text] = "Děkuji, žes ji našel.";
				else
						this.texts [Dialog.TextType.Text] = "Neřuš mě. Hledám svoji známou.";
				// The hand-over buttons appear only while the pendant is held and the player has
				// neither refused nor handed it over; otherwise they are cleared.
				if (!failed && player.GetPlayerInventory ().HasItemByName (itemId) && !completed) {
						this.texts [Dialog.TextType.YesActionButtonText] = "Dám ti ho.";
						this.texts [Dialog.TextType.NoActionButtonText] = "Ne. Já ho nalezl, já si ho nechám.";
						this.texts [Dialog.TextType.Text] = "Tys našel Adianin náhrdelník? Prosím, dal bys mi ho? Samozřejmě ti dám drobné nálezné.";
				} else {
						this.texts [Dialog.TextType.YesActionButtonText] = null;
						this.texts [Dialog.TextType.NoActionButtonText] = null;
				}
				// A refusal overrides every other main text.
				if (failed)
						this.texts [Dialog.TextType.Text] = "Nech si tedy ten náhrdelník a jdi pryč.";
				this.texts [Dialog.TextType.LeaveActionButtonText] = "Měl bych jít.";
		} // OnOpen
		
		/// <summary>
		/// Checks the requirements.
		/// </summary>
		/// <returns><c>true</c>, if requirements met, <c>false</c> otherwise.</returns>
		public override bool RequirementsMet ()
		{

				return base.RequirementsMet ();

		} // RequirementsMet
		
		/// <summary>
		/// Gets the identifier of the dialog.
		/// </summary>
		/// <value>The identifier.</value>
		public override int Id {
				get { return 7; }
		} // Id
		
		/// <summary>
		/// Shoud be executed by any interface after "Yes" button is pressed.
		/// </summary>
		public override void YesAction ()
		{
				// The item's slot is looked up by id and the InteractiveItem under that locator is
				// destroyed.
				int id = player.GetPlayerInventory ().FindItemByName (itemId);
				// A pendant dropped while the dialog is open can't be handed over; the texts are
				// filled again without the hand-over buttons.
				if (id == -1) {
						OnOpen ();
						return;
				}
				GameObject.Destroy (player.GetPlayerInventory ().GetLocator (id).GetComponentInChildren<InteractiveItem> ().gameObject);
				player.money += 1000;
				GameGui.DisplayText ("Získáno 1000 šroťáků.", 10f);
				GameGui.DisplayText ("Předán Adianin náhrdelník.", 10f);
				// Completion hides the hand-over buttons on later opens.
				completed = true;
				base.LeaveAction ();
		} // YesAction
		
		/// <summary>
		/// Shoud be executed by any interface after "No" button is pressed.
		/// </summary>
		public override void NoAction ()
		{
				failed = true;
				base.LeaveAction ();
		} // NoAction
		
} // Dialog_7
