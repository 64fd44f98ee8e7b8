/*
 * Orbits the camera around followedObject using yaw, pitch and distance on each physics step.
 * Mouse input updates the angles and zoom, the camera moves to the matching offset and looks at
 * the target, and unless ignoreColliders is set it is pulled in front of any geometry between
 * target and camera. Collision placement runs last, so it overrides the orbit position.
 */
using UnityEngine;

public class ThirdPersonCameraController : MonoBehaviour
{
	[System.Serializable]
	public struct AxisValues
	{
		[Range(-180, 180)]
		public float yaw;
		[Range(-90, 90)]
		public float pitch;
	}

	
	public Transform followedObject;
	public float distance = 5.0f;
	public float maxDistance = 20;
	public float speed = 1.0f;
	public bool locked = false;
	public bool allowLookingAround = false;
	public bool followObjectRotation = false;
	public bool ignoreColliders = false;
	public float minDistance = 0;
	
	public AxisValues axes;
	
	/// <summary>
	/// These record when the left button was released and the yaw at that moment, for the yaw
	/// ease-back in Translate.
	/// </summary>
	float startTime = 0;
	float prevYaw = 0;
	
	/// <summary>
	/// Zoom target that scroll input moves; distance eases toward it.
	/// </summary>
	float desiredDist;
	Collider mostLikelyCollider;

	void Start()
	{
		if (!followedObject)
		{
			Debug.LogError("Assign follow transform in inspector");
		}
		desiredDist = distance;
	}
	
	void FixedUpdate()
	{
		UpdateValues();
		Translate();
		LookAt(followedObject);
		
		if (!ignoreColliders)
		{
			PlaceBeforeColliders();
		}
	}
	
	private void LookAt(Transform t)
	{
		transform.LookAt(t.position);
	}
	
	private void Translate()
	{	
		if (Input.GetMouseButtonUp (0))
		{
			startTime = Time.time;
			prevYaw = axes.yaw;
		}
		// While the right button is held, yaw decays linearly to zero over half a second from its
		// value at the last left-button release: after 0.25 s a prevYaw of 40 becomes 20.
		if (Input.GetMouseButton (1))
		{
			if (axes.yaw > 0.1f  || axes.yaw < -0.1f)
			{
				axes.yaw = (1 - ((Time.time - startTime) / (0.5f)) )  * prevYaw;
				if (1 - ((Time.time - startTime) / (0.5f)) < 0)
				{
					axes.yaw = 0;
				}
			}
		}
		
		
		Vector3 translation = Vector3.zero;

		// Pitch maps linearly to height: pitch 45 at distance 5 gives y 2.5, and realDist =
		// sqrt(25 - 6.25) ≈ 4.33 keeps the offset length equal to distance.
		float y = distance * axes.pitch/90;
		translation.y = y;

		float realDist = Mathf.Sqrt(distance * distance  - y*y);
		
		Vector3 direction = Vector3.zero;

		if (followObjectRotation)
		{
			direction = -followedObject.forward.normalized * realDist;
		}
		else
		{
			// Stays behind the followed object along the world's back direction.
			direction = -Vector3.forward * realDist;
		}

		
		// Rotates the horizontal offset by yaw around the vertical axis; at yaw 0 it is unchanged.
		float angleInRad = axes.yaw*Mathf.Deg2Rad;
		
		float predX = Mathf.Cos(angleInRad)*direction.x 
			- Mathf.Sin(angleInRad)*direction.z;
		float predZ = Mathf.Sin(angleInRad)*direction.x 
			+ Mathf.Cos(angleInRad)*direction.z;

		translation.x = predX;
		translation.z = predZ;

		float playerDistance = (transform.position - followedObject.position).magnitude;
		
		
		// A camera more than 5 units farther away than the offset jumps there; otherwise it moves
		// a third of the way on each step.
		if (playerDistance - 5 > translation.magnitude)
		{
			transform.position = followedObject.position + translation;
		}
		transform.position = Vector3.Lerp(transform.position, followedObject.position + translation, 0.33f);		
	}
	
	private void UpdateValues()
	{
		
		if (locked)
			return;
		
		Vector3 deltas = GetInputDeltas() * speed;
		
		axes.yaw -= deltas.x;
		axes.pitch -= deltas.z;
		desiredDist -= deltas.y;
		
		// Distance eases toward desiredDist and is then clamped, but desiredDist itself is not
		// clamped.
		distance = Mathf.Lerp (distance, desiredDist, Time.deltaTime);
		
		distance = Mathf.Clamp(distance, minDistance, maxDistance);
		axes.pitch = Mathf.Clamp(axes.pitch, -89.8f, 89.8f);
		
		// Yaw wraps from one end of its range to the other: 181 becomes -180.
		if (axes.yaw > 180f) axes.yaw = -180f;
		if (axes.yaw < -180f) axes.yaw = 180f;
		
		
	}
	
	private Vector3 GetInputDeltas()
	{
		// Without looking around enabled, or with no button held, only the scroll wheel acts, as
		// zoom.
		if (!allowLookingAround || (!Input.GetMouseButton(0) && !Input.GetMouseButton(1)))
		{
			return Vector3.zero + Vector3.up * Input.GetAxisRaw("Mouse ScrollWheel");			
		}

		// The right button moves pitch and zoom only; the left button alone also adds yaw from
		// Mouse X.
		if (allowLookingAround && Input.GetMouseButton(1))
		{
			return new Vector3(0.0f, Input.GetAxisRaw("Mouse ScrollWheel"), Input.GetAxisRaw("Mouse Y"));
		}
		return new Vector3(Input.GetAxisRaw("Mouse X"), Input.GetAxisRaw("Mouse ScrollWheel"), Input.GetAxisRaw("Mouse Y"));
	}
	
	private void PlaceBeforeColliders()
	{
		Ray ray = new Ray(followedObject.position, transform.position - followedObject.position);
		RaycastHit[] hits =  Physics.RaycastAll(ray,distance);
		
		if (mostLikelyCollider == null)
		{
			mostLikelyCollider = followedObject.GetComponent<Collider>();
			
			if (mostLikelyCollider == null)
			{
				mostLikelyCollider = followedObject.GetComponentInChildren<Collider>();
			}
			
			// A scene root without a collider has no parent to search.
			if (mostLikelyCollider == null && followedObject.parent != null)
			{
				mostLikelyCollider = followedObject.parent.GetComponentInChildren<Collider>();
			}
		}
		
		if (hits != null && hits.Length > 0)
		{
			if (mostLikelyCollider == null)
			{
				// With no collider known for the target, the first hit returned is used, with the
				// camera 0.2 units off that surface.
				transform.position = hits[0].point + hits[0].normal * 0.2f;
			}
			else
			{
				// Starts beyond every hit, since the first hit may be a trigger or the target's own.
				float smallest = float.MaxValue;
				RaycastHit closest = hits[0];
				
				bool found = false;
				foreach(RaycastHit hit in hits)
				{
					if(hit.collider.isTrigger)
					{
						continue;
					}
					
					Transform t = hit.collider.transform;
					if(t == followedObject || t == followedObject.parent || followedObject.IsChildOf(t))
					{
						continue;
					}
					
					if (hit.distance <= smallest)
					{
						smallest = hit.distance;
						closest = hit;	
						found = true;
					}
				}
				
				if (found && smallest < distance)
				{
					
					distance = smallest - 0.2f;
					transform.position = closest.point + closest.normal * 0.2f;
				}
			}
		}
	}
}
