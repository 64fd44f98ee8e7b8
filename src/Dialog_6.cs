using UnityEngine;

/// <summary>
/// Robot's decision to pick other robot.
/// </summary>
class Dialog_6 : QuestDialog
{
		private Transform Adiana;
		private Player player;

		/// <summary>
		/// Initializes a new instance of the <see cref="Dialog_6"/> class.
		/// </summary>
		public Dialog_6 ()
		{
				this.texts [Dialog.TextType.LeaveActionButtonText] = null;
				// Objects tagged "Adiana" and "Player" must exist when the dialog is built.
				Adiana = GameObject.FindGameObjectWithTag ("Adiana").transform;
				player = GameObject.FindGameObjectWithTag ("Player").GetComponent<Player> ();
				// A close range of 2 closes the dialog as soon as the player steps away from the
				// body.
				dialogCloseRange = 2f;
				this.questId = 6;
				this.texts [Dialog.TextType.YesActionButtonText] = "Vzít s sebou.";
				this.texts [Dialog.TextType.NoActionButtonText] = "Nechat ležet.";
				this.texts [Dialog.TextType.Text] = "Něco je špatně. Nikdy jsem ještě neviděl tak zrezivělého robota. Navíc se ve vesnici nezmínili, že by měla mít rez, navíc tolik. Možná se ještě dá zachránit...";
		} // Dialog_6
		
		/// <summary>
		/// Checks the requirements.
		/// </summary>
		/// <returns><c>true</c>, if requirements met, <c>false</c> otherwise.</returns>
		public override bool RequirementsMet ()
		{
				return base.RequirementsMet () && (Talkee as Player).QuestLog.IsQuestCompleted (5);
		} // RequirementsMet
		
		/// <summary>
		/// Gets the identifier of the dialog.
		/// </summary>
		/// <value>The identifier.</value>
		public override int Id {
				get { return 6; }
		} // Id
		
		/// <summary>
		/// Shoud be executed by any interface after "Yes" button is pressed.
		/// </summary>
		public override void YesAction ()
		{
				base.YesAction ();
				// The player picks Adiana up before the dialog closes.
				player.TakeInArms (Adiana);
				base.LeaveAction ();
		} // YesAction
		
		/// <summary>
		/// Shoud be executed by any interface after "No" button is pressed.
		/// </summary>
		public override void NoAction ()
		{
				base.NoAction ();
				base.LeaveAction ();
		} // NoAction
} // Dialog_6
