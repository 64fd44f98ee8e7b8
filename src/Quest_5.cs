/*
 * Reach-location quest for MISSING_PERSON_LOCATION. On completion it loads dialog 6 with Adiana
 * speaking to the player, and opens it only if the dialog's own requirements hold.
 */
using UnityEngine;

public class Quest_5 : ReachLocationQuest
{
	public Unit player;
	public Unit Adiana;

	public Quest_5 ()
	{
		// Looks up the tagged Player and Adiana objects during construction, so QuestLoader can
		// build this quest only while both are in the scene.
		player = GameObject.FindGameObjectWithTag ("Player").GetComponent<Player> ();
		Adiana = GameObject.FindGameObjectWithTag ("Adiana").GetComponent<Unit>();
	}

	#region implemented abstract members of Quest

	public override int Id {
		get {
			return 5;
		}
	}

	public override string Name {
		get {
			return "Najdi Adianu";
		}
	}

	public override void OnStart ()
	{
		base.OnStart ();
		locationId = Names.LocIds.MISSING_PERSON_LOCATION;
	}
	
	public override string GetText()
	{
		return "Adiana, robotka se zelenou metalízou se pohřešuje. Často chodívala k jezeru a naposledy byla viděna, jak jde přes most pryč od vesnice.";
	}

	protected override void OnComplete ()
	{
		base.OnComplete ();
		Dialog dialog = DialogLoader.LoadDialog (6);
		dialog.Talker = Adiana;
		dialog.Talkee = player;

		if (dialog.RequirementsMet())
		{
			EventDispatcher.EventDialogOpened(player, Adiana, dialog);
		}
	}

	#endregion
}
