using UnityEngine;

public class PatrolTree : TreeWrapper {
	
	public Path path;

	/// <summary>
	/// path is read in Awake, so it must be assigned before the object wakes up.
	/// </summary>
	void Awake () {
		root = new PathPatrolTree(GetComponent<Unit>(), path);
		root.PrintTree ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
