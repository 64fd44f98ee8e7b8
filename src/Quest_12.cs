/*
 * Quest with no objective of its own: starting it shows the same message as its journal text, and
 * nothing here sets it complete.
 */
using UnityEngine;

public class Quest_12 : Quest
{
	public override void OnStart ()
	{
		base.OnStart ();
		GameGui.DisplayText("Vesničané ti dluží laskavost. Zvol moudře, kdy a jak ji využiješ.");

	}

	#region implemented abstract members of Quest

	public override int Id {
		get {
			return 12;
		}
	}
	
	public override string Name
	{
		get
		{
			return "Dluh";
		}
	}

	public override string GetText ()
	{
		return "Vesničané ti dluží laskavost. Zvol moudře, kdy a jak ji využiješ.";
	}

	#endregion


}
