/*
 * Quest with no objective of its own: starting it shows a message with duration 20, and nothing
 * here ever sets the quest complete.
 */
using UnityEngine;

public class Quest_14 : Quest
{
	public override void OnStart ()
	{
		base.OnStart ();
		GameGui.DisplayText("Na obzoru vidíš podezřelou budovu za ještě podezřelejším plotem.", 20f);
	}

	#region implemented abstract members of Quest

	public override int Id {
		get {
			return 14;
		}
	}
	
	public override string Name
	{
		get
		{
			return "Podezřelá budka";
		}
	}

	public override string GetText ()
	{
		return "Není možné, že všechny problémy pocházejí z tohoto místa? Dostat se tam nebude snadné...";
	}

	#endregion
}
