/*
 * Plays a unit's clips on one AudioSource. It tries the idle clip every 20 to 39 whole seconds, a
 * delay drawn once in Awake because the integer Range excludes 40. The death, attack and struck
 * methods pass their clips to MakeSound.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour {

	public AudioClip attack;
	public AudioClip struck;
	public AudioClip death;
	public AudioClip idle;
	public AudioClip move;

	private AudioSource source;
	private float delay;
	private float time;
	
	// Use this for initialization
	void Awake () {
		delay = UnityEngine.Random.Range (20, 40);
		source = GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
		if (time >= delay) {
			time = 0;
			if (source != null && !source.isPlaying)
				MakeSound (idle);
		}
	}

	public void MakeSound(AudioClip clip) {
		// A null clip is skipped, and so is any request while a sound is playing, so a new sound
		// never cuts one off.
		if (clip == null || source.isPlaying)
						return;
		source.clip = clip;
		source.Play ();
	}

	public void PlayDeath() {

		MakeSound (death);
	}


	public void PlayAttack() {
		MakeSound (attack);
	}


	public void PlayStruck() {
		MakeSound (struck);
	}

}
