/*
 * Leg part that adds a serialized Speed; Set copies consumption, endurance and speed from another
 * Legs.
 */
using UnityEngine;

public class Legs : ChangeablePart {
    [SerializeField]
    private float _speed;
    public float Speed
    {
        get { return _speed; }
        set { _speed = value; }
    }
	

	public void Set(Legs legs) {
		Consumption = legs.Consumption;
		Endurance = legs.Endurance;
		Speed = legs.Speed;
	}
  
	void Start () {
	
	}
	
	void Update () {
	
	}
}
