using UnityEngine;

public class EnergyMeterHand : MonoBehaviour {

    public GameObject playerObject;
    
    private Player player;

    private Quaternion nullator = new Quaternion();
    
	// Use this for initialization
	void Start () 
    {
        player = playerObject.GetComponent<Player>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Resets to identity first so the rotation is absolute rather than adding up every frame.
        transform.rotation = nullator;
        // Sweeps 0 to 120 degrees: half energy gives 60.
        transform.Rotate(0, 120 * player.Energy / player.MaxEnergy, 0);
	}
}
