using UnityEngine;

/// <summary>
/// A basic story example.
/// </summary>
class Dialog_3 : Dialog
{
		/// <summary>
		/// Initializes a new instance of the <see cref="Dialog_3"/> class.
		/// </summary>
		public Dialog_3 ()
		{
				this.texts [Dialog.TextType.Text] = "Před sto lety vyrobili lidé první umělou inteligenci. Vytvořili jim jejich vlastní zemi na odděleném kontinentu a nechali je přežívat. Všechno bylo součástí výzkumu: lze roboty použít na práci, na boj, dokáže vykonávat veškerou lidskou práci a tím lidem ulehčit život? Desítky let byli roboti bez jejich vědomí sledování. Během té doby přežívali, vyvíjeli se a žili v míru. Jenže ne dostatečně dlouho. Jak se jejich umělá inteligence vyvíjela, dostali lidé strach. Co kdyby se roboti vzbouřili a narušili lidskou převahu?";
				// A long text gets a wide close range so the player can move while reading.
				dialogCloseRange = 60f;
		} // Dialog_3
		
		/// <summary>
		/// Gets the identifier of the dialog.
		/// </summary>
		/// <value>The identifier.</value>
		public override int Id {
				get { return 3; }
		} // Id
} // Dialog_3
