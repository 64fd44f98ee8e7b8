using UnityEngine;

/// <summary>
/// Basic example of dialog.
/// </summary>
class Dialog_1 : Dialog
{
		/// <summary>
		/// Initializes a new instance of the <see cref="Dialog_1"/> class.
		/// </summary>
		public Dialog_1 () : base()
		{
				this.texts [Dialog.TextType.Text] = "Ahoj vitej ve svete robotu.";
				this.texts [Dialog.TextType.LeaveActionButtonText] = "Zatim.";
		} // Dialog_1 ()

		/// <summary>
		/// Gets the identifier of ditalog.
		/// </summary>
		/// <value>The identifier.</value>
		public override int Id {
				get { return 1; }
		} // Id
		
		/// <summary>
		/// Shoud be executed by any interface after "Leave" button is pressed - calls the base method in order to renew game.
		/// </summary>
		public override void LeaveAction ()
		{
				// The base call raises the dialog-closed event.
				base.LeaveAction ();
		} // LeaveAction
} // Dialog_1
