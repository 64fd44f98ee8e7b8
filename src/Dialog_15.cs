using UnityEngine;

/// <summary>
/// Dialog about transformator explosion.
/// </summary>
class Dialog_15 : Dialog
{
		/// <summary>
		/// Initializes a new instance of the <see cref="Dialog_15"/> class.
		/// </summary>
		public Dialog_15 ()
		{
				NullText ();
				this.texts [Dialog.TextType.Text] = "K čertu s tím. Nejprve přestal fungovat transformátor a teď vyhořel náš zásobní plynový generátor elektřiny.";
				// The Another text is chosen once, at construction, from the state of quest 10.
				if (GameObject.FindGameObjectWithTag ("Player").GetComponent<Player> ().QuestLog.IsQuestCompleted (10)) {
						this.texts [Dialog.TextType.AnotherActionButtonText] = "Máte na mysli tu budku za tamtou vysokou budovou? Tak to už jsem opravil. Vypadalo to, jako by vlk rožvýkal kabely.";
				} else {
						this.texts [Dialog.TextType.AnotherActionButtonText] = "Co se stalo s transformátorem?";
				}
		} // Dialog_15
		
		/// <summary>
		/// Checks the requirements.
		/// </summary>
		/// <returns><c>true</c>, if requirements met, <c>false</c> otherwise.</returns>
		public override bool RequirementsMet ()
		{
				// Open once quest 13 is active, completed or failed.
				return base.RequirementsMet () &&
						(GameObject.FindGameObjectWithTag ("Player").GetComponent<Player> ().QuestLog.IsQuestCompleted (13)
						|| GameObject.FindGameObjectWithTag ("Player").GetComponent<Player> ().QuestLog.IsQuestFailed (13)
						|| GameObject.FindGameObjectWithTag ("Player").GetComponent<Player> ().QuestLog.HasQuest (13));
		} // RequirementsMet
		
		/// <summary>
		/// Shoud be executed by any interface after "Leave" button is pressed.
		/// </summary>
		public override void LeaveAction ()
		{
				base.LeaveAction ();
		} // LeaveAction
		
		/// <summary>
		/// Shoud be executed by any interface after "No" button is pressed.
		/// </summary>
		public override void NoAction ()
		{
				NullText ();
				this.texts [Dialog.TextType.Text] = "Nu co se dá dělat. Sbohem.";
		} // NoAction
		
		/// <summary>
		/// Shoud be executed by any interface after "Yes" button is pressed.
		/// </summary>
		public override void YesAction ()
		{
				NullText ();
				this.texts [Dialog.TextType.Text] = "Tak hodně štěstí.";
		} // YesAction
		
		/// <summary>
		/// Shoud be executed by any interface after "Another" button is pressed.
		/// </summary>
		public override void AnotherAction ()
		{
				base.AnotherAction ();
				NullText ();
				if (GameObject.FindGameObjectWithTag ("Player").GetComponent<Player> ().QuestLog.IsQuestCompleted (10)) {
						this.texts [Dialog.TextType.Text] = "To je skvělé! Tady máš něco za námahu a na ty vrzajíci potvory si budeme dávat pozor.";
						// The reward is given on each press of this branch.
						GameObject.FindGameObjectWithTag ("Player").GetComponent<Player> ().money += 2000;
						GameGui.DisplayText ("Získáno 2000 šroťáků.", 10f);
				} else {
						// Offers Yes and No; both only replace the text.
						this.texts [Dialog.TextType.Text] = "To nikdo netuší. Prostě ráno vypadl přívod elektřiny a do té doby jsme nedokázali nezjistit, co se stalo. Co takhle taky zkusit štěstí.";
						this.texts [Dialog.TextType.YesActionButtonText] = "Ale tak proč ne.";
						this.texts [Dialog.TextType.NoActionButtonText] = "Ani ne, sám mám štěstí málo.";
				}
		} // AnotherAction
		
		/// <summary>
		/// Gets the identifier of the dialog.
		/// </summary>
		/// <value>The identifier.</value>
		public override int Id {
				get { return 15; }
		} // Id
} // Dialog_15
