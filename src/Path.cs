using UnityEngine;
using System.Collections.Generic;

public class Path : MonoBehaviour {

	//order
	public List<Transform> path;

	private int index = 0;
	private bool asc = true;

	public Path() {
	
	}

	/// <summary>
	/// Walks the points forward and then back, ping-pong style: with 3 points the order is
	/// 0,1,2,1,0,1. Returns null when no list is set.
	/// </summary>
	public Transform Next() {
		if (path == null) {
			return null;
		}
		// index goes past either end after the post-increment or decrement, so it is pulled back
		// to the point before that end and the direction flips.
		if (index == path.Count) {
			index = System.Math.Max (index - 2, 0);
			asc = false;
		}
		if (index == -1) {
			index = System.Math.Min (index + 2, path.Count - 1);
			asc = true;
		}

		Debug.Log ("Path index = "+index);

		return path [asc ? index++ : index--];
	}
}
