using UnityEngine;

/// <summary>
/// Checks the distance of two units in dialog - if they are too far away, closes the dialog.
/// </summary>
public class DialogChecker : MonoBehaviour
{
		public float dialogRange = 5f;
		private Player player;
		private Unit other;
		private bool dialogOpened;

		/// <summary>
		/// Use this for initialization
		/// </summary>
		void Start ()
		{
				EventDispatcher.OnDialogOpened += OnDialogStarted;
		} // Start

		/// <summary>
		/// Handles the dialog opened event.
		/// </summary>
		/// <param name="first">First unit in dialog.</param>
		/// <param name="second">Second unit in dialog.</param>
		void OnDialogStarted (Unit first, Unit second, Dialog d)
		{
				if (dialogOpened)
						EndDialog ();
				// The range comes from the dialog being opened, taken after EndDialog sets it back to 5.
				dialogRange = d.dialogCloseRange;
				
				// Whichever unit is the Player is tracked; if neither is, player is null and
				// Update does no distance check.
				if (first is Player) {
						player = first as Player;
						other = second;
				} else {
						player = second as Player;
						other = first;
				}
				dialogOpened = true;
		} // OnDialogStarted

		void EndDialog ()
		{
				EventDispatcher.EventDialogClosed ();
				player = null;
				other = null;
				dialogOpened = false;
				dialogRange = 5f;
		} // EndDialog

		/// <summary>
		/// Update is called once per frame.
		/// </summary>
		void Update ()
		{
				if (player != null && other != null) {
						float distance = (player.transform.position - other.transform.position).magnitude;
						// The check uses >=, so standing exactly at the range also closes the
						// dialog.
						if (distance >= dialogRange)
								EndDialog ();
				}
		} // Update
} // DialogChecker
