/*
 * Trigger volume that reports any Unit entering it as reaching this location id.
 */
using UnityEngine;

public class QuestLocation : MonoBehaviour
{
	public Names.LocIds id;
	
	void OnTriggerEnter (Collider other)
	{
		Unit unit;
		if (other.TryGetComponent(out unit))
		{
			EventDispatcher.EventLocationReached(unit, (int) id);
		}
	}
}
