/*
 * Flies an object in timed bursts. Each physics step, FixedUpdate spends one tick of the timer on
 * makeAMove, which applies the current horizontal and vertical modes. Once the timer reaches zero,
 * it calls decide instead, which draws new modes and a new timer from random values and the
 * terrain height below. A collision switches to a dodge turn. The tuning fields are static, so a
 * change applies to every instance.
 */
using UnityEngine;

public class ButterFlyController : MonoBehaviour {

	public static float speed = -0.075f;
	public static float rotation = 1.0f;
	public static float raise = 0.035f;
	public static float upperBound = 10.0f;
	public static float lowerBound = 1.0f;
	public static float repulsion = 0.015f;
	public static float dodge = 2.5f;

	int timer;
	int moveState;
	int climbState;
	Terrain terrain;

	// Use this for initialization
	void Start () {
		terrain = Terrain.activeTerrain;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void FixedUpdate () {
		if (timer > 0) {
			timer--;
			makeAMove ();
		} 
		else
			decide ();
	}

	void OnCollisionEnter(Collision col) {
		Debug.Log ("Ja tu ted koliduju");
		// An ongoing dodge keeps its direction and gets 4 more steps; otherwise 30% turn one way,
		// 70% the other, for 5 steps.
		if (moveState == 4 || moveState == 5) {
			timer = 4;
		} else {
			float rand = Random.value;
			if (rand < 0.3f) {
				moveState = 4;
			} else {
				moveState = 5;
			}
			timer = 5;
		}
	}

	void makeAMove () {
		switch (moveState) {
		case 0:
			break;
		case 1:
			// speed is negative, so modes 1 to 3 move against transform.forward, while the dodge
			// modes move along it.
			transform.position += speed * transform.forward;
			break;
		case 2:
			transform.position += speed * transform.forward;
			transform.Rotate (0, rotation, 0);
			break;
		case 3:
			transform.position += speed * transform.forward;
			transform.Rotate (0, -rotation, 0);
			break;
		case 4:
			transform.position += repulsion * transform.forward;
			transform.Rotate (0, dodge, 0);
			break;
		case 5:
			transform.position += repulsion * transform.forward;
			transform.Rotate (0, -dodge, 0);
			break;
		}
		switch (climbState) {
		case 0:
			break;
		case 1:
			transform.position += new Vector3 (0, raise, 0);
			break;
		case 2:
			transform.position += new Vector3 (0, -raise, 0);
			break;
		}
	}

	void decide () {
		// Outside the band from lowerBound to upperBound above the terrain, the climb mode points
		// back into it.
		if (transform.position.y < terrain.SampleHeight (transform.position) + terrain.transform.position.y + lowerBound) {
			climbState = 1;
		} else if (transform.position.y > terrain.SampleHeight (transform.position) + terrain.transform.position.y + upperBound) {
			climbState = 2;
		} else {
			float rand = Random.value;
			if (rand < 0.5) {
				climbState = 0;
			} else if (rand < 0.75) {
				climbState = 1;
			} else {
				climbState = 2;
			}
		}
		// Below 0.15 gives mode 2 (15%), 0.15 to 0.7 gives mode 3 (55%), the rest mode 1 (30%).
		float rand1 = Random.value;
		if (rand1 < 0.7f) {
			if (rand1 < 0.15f) {
				moveState = 2;
				timer = 30;
			} else {
				moveState = 3;
				timer = 30;
			}
		} else {
			moveState = 1;
			timer = 20;
		}
	}
}
