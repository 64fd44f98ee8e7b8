using UnityEngine;

public class Arms : ChangeablePart {
    [SerializeField]
    private float _strength;
    public float Strength
    {
        get { return _strength; }
        set { _strength = value; }
    }

	
	/// <summary>
	/// Copies only the stats, not the GameObject or magicVector.
	/// </summary>
	public void Set(Arms arms) {
		Consumption = arms.Consumption;
		Endurance = arms.Endurance;
		Strength = arms.Strength;
	}

	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

}
