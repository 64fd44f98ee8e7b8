using UnityEngine;
using System.Collections;

[RequireComponent(typeof(NPC))]
public class NpcController : MonoBehaviour {

	// proxy agent that moves, on which the character will be localized
	// Maybe NavMeshAgent could be replaced any human locomotion system.
	protected GameObject dummyAgent;
	protected UnityEngine.NavMeshAgent agent;
	protected CharacterController charController;

	//	TreeWrapper
	public TreeWrapper behavior;
	// Agent movement speed
	public float speed;
	// Will the prefab use animation or not?
	public bool animate;

	// Character collider parameters
	public Vector3 capsuleCenter;
	public float capsuleRadius;
	public float capsuleHeight;

	// Local storage, set in MoveTo(), claims a change of a destination when changed,
	// otherwise ignore the order. Checks for change.
	private Vector3 localDestination;
	// Animator component
	private Animator animator;

	public bool behave = true;

	void FixedUpdate(){
		if (animate) {
			Animate();
		}
		// The NavMeshAgent lives on a separate dummy object. This character copies only the
		// dummy's position and yaw, so its own pitch and roll stay untouched.
		this.transform.position = dummyAgent.transform.position;
		this.transform.eulerAngles = new Vector3 (this.transform.eulerAngles.x, dummyAgent.transform.eulerAngles.y, this.transform.eulerAngles.z);
	}

	void Update () {
		if (behavior != null && behave)
			behavior.Run ();
	}

	private void Animate(){
		if (animator == null) {
			animator = this.GetComponent<Animator>();
		}
		// uses NavMeshAgent velocity magnitude variables to animate
		speed = agent.velocity.magnitude;
		animator.SetFloat("Speed", speed);
	}

	// Creates the dummyAgent and adds NavMeshAgent and set it up, set character collider.
	protected void CreateDummy(){
		dummyAgent = new GameObject ();
		dummyAgent.transform.position = this.transform.position; 
		agent = dummyAgent.AddComponent<UnityEngine.NavMeshAgent> ();
		agent.speed = speed;
		// The turn rate is fixed at 400 degrees per second. Only the movement speed comes from the
		// inspector, and it is read once here.
		agent.angularSpeed = 400;
		dummyAgent.transform.position = this.transform.position;
		charController = this.gameObject.AddComponent <CharacterController>();
		// Setup of NPC Collider Capsule 
		charController.center = capsuleCenter;
		charController.height = capsuleHeight;
		charController.radius = capsuleRadius;
	}

	public bool IsMoving() {
		// Any distance of 2 or less counts as arrived, so a caller will stop waiting before the
		// agent actually reaches the point.
		return agent.pathPending || agent.remainingDistance > 2f;
	}


	/// <summary>
	/// Method holds destination in localDestination to proclaim the change in navigation.
	/// </summary>
	/// <param name="location">Destination</param>
	public void MoveTo(Vector3 location) {
		//	local Dest is used, when destination has changed.
				if (localDestination != location) {
						agent.destination = location;
						localDestination = location;
				}
		}

	public bool CanReachPoint(Vector3 point) {
		UnityEngine.NavMeshPath navPath = new UnityEngine.NavMeshPath ();
		// This area mask has every bit set except bit 0. It returns whether a path was calculated,
		// which can be true for a partial path.
		return UnityEngine.NavMesh.CalculatePath (this.transform.position, point, -2147483647, navPath);
	}

	public bool IsAtPosition(Vector3 pos) {
		double dist = RemainingDistance ();
		return dist < 0.3;
	}

	public Vector3 GetRealDestination() {
		return agent.destination;
	}

	public double AgentDistance(){
		return agent.remainingDistance;
	}

	public double RemainingDistance() {
		// The larger of the path distance and the straight-line distance is used, because
		// remainingDistance can read 0 while a path is still pending.
		return Mathf.Max (agent.remainingDistance, (this.transform.position - localDestination).magnitude);
	}

	public void AttackAnim() {
		if (!animate) {
			return;
		}
		animator.SetFloat ("Rand",  UnityEngine.Random.Range( 0f, 1f ));
		// "Rand" picks between attack animations. "Attack" is raised for only one frame.
		StartCoroutine("AttackCoroutine");
	}

	public void DeathAnim() {
		if (!animate) {
			return;
		}
		animator.SetBool ("Dead", true);
	}
	
	public void Face(Vector3 location) {
		StartCoroutine("FaceCoroutine", location);
	}

	private IEnumerator FaceCoroutine(Vector3 location){
		transform.LookAt(location);
		yield return null;
	}

	private IEnumerator AttackCoroutine(){
		animator.SetBool("Attack", true);
		yield return null;
		animator.SetBool("Attack", false);
	}

	// The dummy carrying the agent goes with the controller.
	void OnDestroy () {
		Destroy (dummyAgent);
	}

	void Start () {
		CreateDummy();
		if (behavior == null) {
			Debug.LogError(this + " behaviour not assigned!");
		}
	}
}
