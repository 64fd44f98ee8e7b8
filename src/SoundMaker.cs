/*
 * Plays the attached clip on the first frame, then again after the clip's length plus a random
 * pause between randomLow and randomHigh.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundMaker : MonoBehaviour {

    public float randomLow;
    public float randomHigh;

	private float waitFor;
	private float waited;

	// Update is called once per frame
	void Update () {
		waited += Time.deltaTime;
		if (waited >= waitFor) {
			waited = 0;
            audio.Play();
            waitFor = Random.Range(randomLow, randomHigh) + audio.clip.length;
		}
	}
}
