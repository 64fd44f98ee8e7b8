using UnityEngine;

/// <summary>
/// For debug purposes only.
/// </summary>
public class FreeMovement : MonoBehaviour
{
    public Transform rotationReference;

    public float speed = 5.0f;

	// Use this for initialization
	void Start () 
    {
	
	}

	void FixedUpdate () 
    {
        if (rotationReference != null)
            transform.rotation = rotationReference.rotation;
        
        // Each key adds one unit along its axis; opposite keys cancel, and diagonals are not
        // normalised.
        Vector3 p = Vector3.zero;
        p = p + (Input.GetKey (KeyCode.W) ? 1.0f : 0.0f) * Vector3.forward;
        p = p + (Input.GetKey(KeyCode.S) ? 1.0f : 0.0f) * -Vector3.forward;
        p = p + (Input.GetKey(KeyCode.D) ? 1.0f : 0.0f) * Vector3.right;
        p = p + (Input.GetKey(KeyCode.A) ? 1.0f : 0.0f) * -Vector3.right;
        p = p + (Input.GetKey(KeyCode.Space) ? 1.0f : 0.0f) * Vector3.up;
        p =  p + (Input.GetKey(KeyCode.LeftShift) ? 1.0f : 0.0f) * -Vector3.up;
        // The move is p * speed per physics step in local space, with or without a rigidbody.
        if (transform.rigidbody == null)
        {
            transform.Translate(p * speed);
        }
        else
        {
            // Velocity is zeroed so physics does not add drift to the scripted move.
            transform.rigidbody.velocity = Vector3.zero;
            transform.rigidbody.MovePosition(transform.TransformPoint(p * speed));
        }
    }
}
