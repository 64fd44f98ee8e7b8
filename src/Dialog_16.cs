using UnityEngine;

/// <summary>
/// Shows a power unit fixing dialog.
/// </summary>
class Dialog_16 : Dialog
{
		/// <summary>
		/// Initializes a new instance of the <see cref="Dialog_16"/> class.
		/// </summary>
		public Dialog_16 ()
		{
				NullText ();
				Debug.Log ("dialog loaded");
				// Without quest 14 no button is set, so only Leave shows.
				if (GameObject.FindGameObjectWithTag ("Player").GetComponent<Player> ().QuestLog.HasQuest (14))
						this.texts [Dialog.TextType.YesActionButtonText] = "Chci vás požádat o pomoc. Potřebuju se dostat k té budově za plotem.";
		} // Dialog_16
		
		/// <summary>
		/// Checks the requirements.
		/// </summary>
		/// <returns><c>true</c>, if requirements met, <c>false</c> otherwise.</returns>
		public override bool RequirementsMet ()
		{
				return base.RequirementsMet () && GameObject.FindGameObjectWithTag ("Player").GetComponent<Player> ().QuestLog.HasQuest (12);
		} // RequirementsMet
		
		/// <summary>
		/// Shoud be executed by any interface after "Yes" button is pressed.
		/// </summary>
		public override void YesAction ()
		{
				// The dialog closes first, then the talker's NpcController starts behaving.
				LeaveAction ();
				Talker.gameObject.GetComponent<NpcController> ().behave = true;
		} // YesAction
		
		/// <summary>
		/// Gets the identifier of the dialog.
		/// </summary>
		/// <value>The identifier.</value>
		public override int Id {
				get { return 16; }
		} // Id
} // Dialog_16
