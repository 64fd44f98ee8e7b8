/*
 * Weapon part that adds serialized damage and speed, a main flag and a shadow weapon object
 * returned by GetShadowWeapon. Start sets the inherited endurance to zero.
 */
using UnityEngine;

public class Weapon : ChangeablePart
{
    public const float SCALE = 1.2f;
    [SerializeField] private float _dmg;
    [SerializeField] private float _speed;

    public bool main = false;
    public GameObject shadowWeapon;
    



    public float Speed
    {
        get { return _speed; }
        set { _speed = value; }
    }
    public float Damage
    {
        get { return _dmg; }
        set { _dmg = value; }
    }
    public GameObject GetShadowWeapon()
    {
        return shadowWeapon;
    }
    // Use this for initialization
    void Start () {
	    Endurance = 0;
	    
	}
	
	// Update is called once per frame
	void Update () {
    
	}
}
