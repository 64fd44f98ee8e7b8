/*
 * Gives the root Rigidbody of a ragdoll a single impulse when the object starts.
 */
using UnityEngine;

public class RagdollScript : MonoBehaviour {
	public Rigidbody root;
	// Use this for initialization
	void Start () {
		// The position terms cancel and Vector3.forward has sqrMagnitude 1, so this is always (0,
		// 0, 10) in world space.
		Vector3 darkSideOfForce = (root.transform.position - root.transform.position + Vector3.forward)* Mathf.Abs(1/(root.transform.position - root.transform.position + Vector3.forward).sqrMagnitude) * 10.0f;
		root.AddForce(darkSideOfForce , ForceMode.Impulse);
	}
	
	/// <summary>
	/// Walks the hierarchy under trans depth first, giving each child a Rigidbody if it has none
	/// plus a BoxCollider, and applies the same impulse.
	/// </summary>
	void AddForce (Vector3 darkSideOfForce , Transform trans) {
		if (trans == null)
		{
			return;
		}
		for (int i = 0; i < trans.childCount; i++)	
		{		
			Rigidbody childRigidbody = trans.GetChild(i).gameObject.GetComponent<Rigidbody>();
			if (childRigidbody == null)
			{
				trans.GetChild(i).gameObject.AddComponent<Rigidbody>();
				childRigidbody = trans.GetChild(i).gameObject.GetComponent<Rigidbody>();
			}
			trans.GetChild(i).gameObject.AddComponent<BoxCollider>();
			childRigidbody.AddForce(darkSideOfForce , ForceMode.Impulse);
			AddForce(darkSideOfForce,trans.GetChild(i));
		}
	}
}
