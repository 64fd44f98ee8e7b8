using UnityEngine;

/// <summary>
/// Dialog for fire outbreak - random engineer dialogs.
/// </summary>
class Dialog_13 : Dialog
{
	/// <summary>
	/// Countdown in seconds until the next random line; the first line shows for about 3 seconds.
	/// </summary>
	private float timeToNextLine = 3f;
	private string lastDialog = "Rychle, hněte sebou!";

		/// <summary>
		/// Initializes a new instance of the <see cref="Dialog_13"/> class.
		/// </summary>
		public Dialog_13 ()
		{
				// A wide close range keeps the shouting visible from far away.
				dialogCloseRange = 80f;
		} // Dialog_13
		
		/// <summary>
		/// Checks the requirements.
		/// </summary>
		/// <returns><c>true</c>, if requirements met, <c>false</c> otherwise.</returns>
		public override bool RequirementsMet ()
		{
				return GameObject.FindGameObjectWithTag ("Player").GetComponent<Player> ().QuestLog.IsQuestCompleted (11);
		} // RequirementsMet
		
		/// <summary>
		/// Gets the identifier of the dialog.
		/// </summary>
		/// <value>The identifier.</value>
		public override int Id {
				get { return 13; }
		} // Id
		
		/// <summary>
		/// Checks whether the dialog contains any quests.
		/// </summary>
		/// <returns><c>true</c>, if so, <c>false</c> otherwise.</returns>
		public override bool HasQuest ()
		{
				return true;
		} // HasQuest

		/// <summary>
		/// Gets the text of dialog for specified deltaTime.
		/// </summary>
		/// <returns>The text.</returns>
		/// <param name="time">Delta time.</param>
		public override string GetText (float deltaTime)
		{
			// With a delta time of 0.02 a new line is picked after about 150 calls, and the timer
			// is reset to 3.
			if (timeToNextLine < 0f) {
				timeToNextLine = 3f;

				// Random.Range with integers excludes the upper bound, so only cases 0 to 2 come
				// out of it.
				switch (UnityEngine.Random.Range (0, 3)) {			
				case 0:
					lastDialog = "Přineste vodu! Hoří!";
					break;
				case 1:
					lastDialog = "Rychleji, než se oheň rozšíří!";
					break;
				case 2:
					lastDialog = "Hej cizinče, ty tam, pojď nám pomoc!";
					break;
				default:
					lastDialog = "Rychle, hněte sebou!";
					break;
				}
				
			} else {
				timeToNextLine -= deltaTime;
			}
			return lastDialog;
		}

} // Dialog_13
