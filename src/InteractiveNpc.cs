/*
 * NPC interaction component that caches the unit in Start and reports each interaction through
 * EventDispatcher.
 */
using UnityEngine;

[RequireComponent(typeof(NPC))]
public class InteractiveNpc : Interactive {

    public Unit unit;

    void Start() {
        unit = GetComponent<Unit>();
    }

	public override void Interact(Unit other) {
		base.Interact (unit);
        EventDispatcher.EventUnitsInteracted(unit, other);
	}



}
