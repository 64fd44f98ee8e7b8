using UnityEngine;

public class OilMeterHand : MonoBehaviour
{
    public GameObject playerObject;
    private Player player;

    private Quaternion nullator = new Quaternion();

    // Use this for initialization
    void Start()
    {
        player = playerObject.GetComponent<Player>();
    }

    // Update is called once per frame
    void Update ()
    {
        // Resetting first makes the angle absolute instead of adding to last frame's rotation.
        transform.rotation = nullator;
        // The hand sweeps 0 to 120 degrees: 50 of 100 health gives 60.
        transform.Rotate(0f, 120f * player.Health / player.MaxHealth, 0f);
	}
}
