using UnityEngine;

/// <summary>
/// Dialog containging setting a quest for hunting down a skrin.
/// </summary>
class Dialog_2 : QuestDialog
{
		/// <summary>
		/// Initializes a new instance of the <see cref="Dialog_2"/> class.
		/// </summary>
		public Dialog_2 ()
		{
				this.questId = 1;
				this.texts [Dialog.TextType.Text] = "Je potreba znicit hrozbu pro nasi zemi. Objevil se novy neznamy nepritel - skrin. Znic ho a zachran nas.";
		} // Dialog_2
		
		/// <summary>
		/// Gets the identifier of the dialog.
		/// </summary>
		/// <value>The identifier.</value>
		public override int Id {
				get { return 2; }
		} // Id
} // Dialog_2
