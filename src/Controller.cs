/*
 * Each physics step moves the rigidbody one unit per held key along its local axes: W/S
 * forward/back, D/A right/left, Space/LeftShift up/down.
 */
using UnityEngine;

public class Controller : MonoBehaviour {
	public Controller(){
	}
	// Use this for initialization
	void Start () {
	}

	void FixedUpdate(){
	Vector3 direction = Vector3.zero;
		float multiply = 1f;
		direction += ((Input.GetKey(KeyCode.W))?1.0f:0f)*Vector3.forward;
		direction += ((Input.GetKey(KeyCode.S))?1.0f:0f)*(-Vector3.forward);
		direction += ((Input.GetKey(KeyCode.D))?1.0f:0f)*(Vector3.right);
		direction += ((Input.GetKey(KeyCode.A))?1.0f:0f)*(-Vector3.right);
		direction += ((Input.GetKey(KeyCode.Space))?1.0f:0f)*(Vector3.up);
		direction += ((Input.GetKey(KeyCode.LeftShift))?1.0f:0f)*(-Vector3.up);
		// Opposite keys cancel out. W and D together give a local offset of (1,0,1), about 1.41
		// units per fixed update, which TransformPoint turns into a world position.
		transform.rigidbody.MovePosition(transform.TransformPoint(direction*multiply));
	}
}
