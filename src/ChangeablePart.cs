/*
 * Base component for swappable parts. It keeps inspector-serialized endurance and consumption
 * behind plain properties, which the subclasses' Set methods copy from one part to another.
 */
using UnityEngine;

public class ChangeablePart : MonoBehaviour {
    [SerializeField]
    private float _endurance;
    public Vector3 magicVector = new Vector3(1,1,1);
    public float Endurance
    {
        get { return _endurance; }
        set { _endurance = value; }
    }

    [SerializeField]
    private float _consumption;
    public float Consumption
    {
        get { return _consumption; }
        set { _consumption = value; }
    }
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
