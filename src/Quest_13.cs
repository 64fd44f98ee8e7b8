/*
 * Timed quest: a 30-tick countdown starts with the quest, and the player must set gasClosed
 * through the Kohoutek object and start the sprinkler run with RedButton. The sprinkler run lasts
 * six ticks; if it ends with gasClosed set and time left, the quest completes and the particles
 * under the fire object stop. If the countdown ends first, the Plynarna object's children are
 * blown apart and the quest fails. Both outcomes reach OnComplete, which stops listening to
 * interactions.
 */
using UnityEngine;

public class Quest_13 : Quest
{
	private ParticleSystem []particles;
	private Interactive redButton;
	private Interactive kohoutek;
	private bool failed;
	private bool gasClosed;
	private float timeLimit = 30.0f;
	private float sprinklesTime = 6.0f;


	
	public override int Id
	{
		get
		{
			return 13;
		}
	}
	
	public override string Name
	{
		get
		{
			return "Nekdo to rád horké?";
		}
	}

	public override void OnStart ()
	{
		base.OnStart ();
		
		particles = GameObject.Find("fire").GetComponentsInChildren<ParticleSystem>(); 
		redButton = GameObject.Find("RedButton").GetComponent<Interactive>();
		kohoutek = GameObject.Find("Kohoutek").GetComponent<Interactive>();
		
		EventDispatcher.OnSecondElapsed += NextSecond;
		EventDispatcher.OnInteraction += HandleInteraction;
	}

	void HandleInteraction (Unit interactor, Interactive interactive)
	{
		if (interactive == redButton)
		{
			// Any earlier subscription is removed first, so repeated presses keep one countdown.
			EventDispatcher.OnSecondElapsed -= PutDownTheFire;
			EventDispatcher.OnSecondElapsed += PutDownTheFire;
			GameGui.DisplayText("Spuštěno hašení vody. Voda dojde za 1 minutu!");
		}
		
		// Kohoutek works only once; later uses do nothing.
		if(interactive == kohoutek && !gasClosed)
		{
			gasClosed = true;
			GameGui.DisplayText("Přívod plynu uzavřen.");
			kohoutek.gameObject.GetComponent<Animation>().animation.PlayQueued("RotateKohoutek");
		}
		
	}
	
	protected override void OnComplete ()
	{
		base.OnComplete ();
		EventDispatcher.OnInteraction -= HandleInteraction;
		// From here IsComplete is true, which keeps NextSecond from failing the quest.
		complete = true;
	}

	void PutDownTheFire ()
	{
		sprinklesTime--;
		if (sprinklesTime <=0)
		{
			// Without gasClosed the run ends with no effect, and sprinklesTime stays at 0, so a
			// later press ends on its very next tick.
			if (gasClosed && timeLimit > 0)
			{
				OnCompleteBase ();
				EventDispatcher.OnSecondElapsed -= NextSecond;
				foreach (ParticleSystem particle in particles)
				{
					particle.enableEmission = false;
				}
			}
			sprinklesTime = 0;
			EventDispatcher.OnSecondElapsed -= PutDownTheFire;
		}
			
		// With gasClosed set, each tick multiplies emission by the remaining time over 60: 5/60
		// after the first tick, then 4/60 of that, reaching zero on the sixth.
		if (gasClosed)
		{
			foreach (ParticleSystem particle in particles)
			{
				particle.emissionRate *= sprinklesTime/60;
			}
		}
		
		
	}
	void NextSecond ()
	{
		timeLimit--;
		Debug.Log(timeLimit);
		// The guard keeps a finished quest from exploding or failing again.
		if(timeLimit <= 0 && !IsFailed () && !IsComplete ())
		{
			MakeItGoKabooom();
			failed = true;
			OnFailBase();
			EventDispatcher.OnSecondElapsed -= NextSecond;
			EventDispatcher.OnSecondElapsed -= PutDownTheFire;
		}
	}

	void MakeItGoKabooom()
	{
		GameObject expParent = GameObject.Find("Plynarna");
		Vector3 explosionPos = expParent.transform.position;
		explosionPos.y -= 5.0f;

		foreach(Transform child in expParent.transform)
		{
			Rigidbody rb = child.gameObject.AddComponent<Rigidbody>();
			rb.AddExplosionForce(1000.0f,explosionPos , 60.0f);
		}
		foreach (ParticleSystem particle in particles)
		{
			particle.enableEmission = false;
		}
		GameObject.Find("plynarnaOnFire").GetComponent<EventDialogDisplayer>().enabled = false;
	}





	public override bool IsComplete ()
	{
		return complete;
	}
	
	public override string GetText()
	{
		return "Je potřeba...(zbytek zápisku uhořel).";
	}

	public override bool IsFailed ()
	{
		return failed;
	}
}
