using UnityEngine;
using Random=UnityEngine.Random;

public class Battery : ChangeablePart {
   

    public void Set(Battery battery)
    {
        Endurance = battery.Endurance;
        Consumption = battery.Consumption;
    }


    // Use this for initialization
	void Start () {
	    // Batteries always have zero consumption once started, whatever the inspector says.
	    Consumption = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}


}
