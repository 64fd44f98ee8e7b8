using UnityEngine;

/// <summary>
/// Basic story example 2.
/// </summary>
class Dialog_4 : Dialog
{
		/// <summary>
		/// Initializes a new instance of the <see cref="Dialog_4"/> class.
		/// </summary>
		public Dialog_4 ()
		{
				this.texts [Dialog.TextType.Text] = "Jsi jeden z robotů nejmladší generace. Vždy sis přál procestovat svět, tak jsi v den, kdy tě prohlásili za soběstačného, vyrazil na cestu kolem světa. Právě jsi na cestě do jedné z nejzáhadnějších míst tobě známých. Cesta před tebou je uzavřena, ale to ti nezabránilo se tam jít podívat. Kam tvá cesta povede, zálěží pouze na tobě...";
				// Close range widened to 20 for this story text.
				dialogCloseRange = 20f;
		} // Dialog_4
		
		/// <summary>
		/// Gets the identifier of the dialog.
		/// </summary>
		/// <value>The identifier.</value>
		public override int Id {
				get { return 4; }
		} // Id
} // Dialog_4
