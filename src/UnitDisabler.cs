/*
 * Each frame, measures the distance from the player to each Unit found in Start, disabling units
 * beyond distance and re-enabling ones inside it.
 */
using UnityEngine;

public class UnitDisabler : MonoBehaviour
{
    public Unit[] units;

    public Unit player;
    public float distance = 450f;
	void Start ()
    {
        units = FindObjectsOfType<Unit>();
    }
	void Update ()
    {
        foreach (Unit u in units)
        {
            if (u == null)
                continue;

            float dist = (u.transform.position - player.transform.position).magnitude;
            if (dist > distance && u.enabled == true)
            {
                u.enabled = false;
            }

            // At exactly distance, neither branch runs, so the unit keeps its current state.
            if (dist < distance && u.enabled == false)
            {
                u.enabled = true;
            }
        }
	
	}
}
