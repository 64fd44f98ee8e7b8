/*
 * A trigger volume that raises a location event with its own id when the player enters it. Every
 * instance subscribes to that shared event, so each raise reaches all of them, and only the one
 * whose id matches reacts. For the lake area this means alerting the tagged wolves.
 */
using UnityEngine;

public class LocationEnter : MonoBehaviour
{
    public Names.LocIds locationId;

    private void Start()
    {
        EventDispatcher.OnLocationReached += ProcessLocation;
    }

    //object entered the trigger
    private void OnTriggerEnter(Collider other)
    {
        Unit unit;
        if (!other.TryGetComponent<Unit>(out unit))
            return;

        if (!(unit is Player))
            return;

        EventDispatcher.EventLocationReached(unit, (int) locationId);
    }

    //processes activated location
    private void ProcessLocation(Unit instigator, int locId)
    {
        if (locationId != (Names.LocIds) locId)
            return;

        if (!(instigator is Player))
            return;

        if (locId == (int) Names.LocIds.LAKE_AREA_NO_QUEST)
        {
            QuestWolfTree[] wolves = GameObject.FindObjectsOfType<QuestWolfTree>();
            // The count covers every wolf found, though only those tagged LakeAttack are switched.
            Debug.Log(wolves.Length + " wolves running to player");
            foreach (QuestWolfTree w in wolves)
                if (w.gameObject.tag.Equals("LakeAttack"))
                    w.SetVariable("ActionHappened", true);
        }
    }
}
