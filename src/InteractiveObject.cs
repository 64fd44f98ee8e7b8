using UnityEngine;

public class InteractiveObject : Interactive {
    public Names.WorldObjects objectId;

	// Update is called once per frame
	void Update () {
	
	}
}
