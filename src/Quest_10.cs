/*
 * Completed by interacting with the Interactive under the object tagged Transformator. OnStart
 * enables that component and subscribes to interactions. The matching interaction disables it,
 * turns off the particle emission beside it, shows a message and completes through CheckComplete.
 * OnComplete then unsubscribes.
 */
using UnityEngine;

public class Quest_10 : Quest
{
	private Interactive tube;
	private string transformatorTag = "Transformator";

	
	public override int Id
	{
		get
		{
			return 10;
		}
	}
	
	public override string Name
	{
		get
		{
			return "Oprava Traf-O-X-stanice";
		}
	}
	
	public override void OnStart()
	{
		base.OnStart ();
		
		EventDispatcher.OnInteraction += HandleInteraction;
		GameObject transformator = GameObject.FindGameObjectWithTag(transformatorTag);
		tube = transformator.GetComponentInChildren<Interactive>();
		tube.enabled = true;
	}

	/// <summary>
	/// Keeps the default rule: the quest must not be held already or completed.
	/// </summary>
	protected override bool SpecificRequirementsMet ()
	{
		return base.SpecificRequirementsMet ();
	}

	void HandleInteraction(Unit interactor, Interactive interactive)
	{
		if (interactive == tube)
		{
			tube.enabled = false;
			tube.transform.parent.GetComponentInChildren<ParticleSystem>().enableEmission = false;
			// Set before CheckComplete, which reads it through IsComplete.
			complete = true;
			GameGui.DisplayText("Hmm, nic co by drát, izolepa a hasák nespravilo. Hehe, všechno se dá opravit hasákem, a pokud ne, tak máš malý hasák.", 20f);
			CheckComplete();
		}
	}

	protected override void OnComplete ()
	{
		base.OnComplete ();
		EventDispatcher.OnInteraction -= HandleInteraction;
	}

	public override bool IsComplete ()
	{
		return complete;
	}
	
	public override string GetText()
	{
		return "Je potřeba opravit nedalekou trafostanici.Ta totiž napájí duležité objekty. Vesnicane si nejsou jisti, co se stalo, ale nevěstí to nic dobrého.";
	}	
}
