/*
 * Central publish-subscribe hub for game events. Each Event* method is static and raises the
 * matching static event, so callers need no dispatcher reference and every subscriber hears every
 * raise. Most raises first log the event with its arguments, but interaction and location raises
 * do not. Only the per-second tick depends on an instance in the scene, because Update drives it.
 */
using UnityEngine;

//event dispatcher
public class EventDispatcher : MonoBehaviour
{
    public delegate void OnDialogMethod(Unit first, Unit second, Dialog d);

    public delegate void OnInteractionMethod(Unit interactor, Interactive interactive);

    public delegate void OnItemPickedUpMethod(Unit instigator, Item item);

    public delegate void OnKillMethod(Unit killer, Unit victim);

    public delegate void OnLocationReachedMethod(Unit unit, int locationId);

    public delegate void OnQuestAcceptedMethod(Unit unit, Quest quest);

    public delegate void OnQuestCompletedMethod(Unit unit, Quest quest);

    public delegate void OnUnitsInteractedMethod(Unit first, Unit second);

    public delegate void OnUnspecifiedMethod(string evt);

    public delegate void VoidMethod();

    /// <summary>
    /// Holds the Time.time of the last OnSecondElapsed raise. Because it starts at 0, the first
    /// tick comes once Time.time reaches 1.
    /// </summary>
    private float lastTick;

    /// <summary>
    /// Static events keep each subscriber's delegate until that subscriber removes it.
    /// </summary>
    public static event OnKillMethod OnKill;
    public static event OnItemPickedUpMethod OnItemPickedUp;
    public static event OnUnspecifiedMethod OnUnspecified;
    public static event OnLocationReachedMethod OnLocationReached;
    public static event OnUnitsInteractedMethod OnUnitsInteracted;
    public static event OnQuestAcceptedMethod OnQuestAccepted;
    public static event OnQuestCompletedMethod OnQuestCompleted;
    public static event OnDialogMethod OnDialogOpened;
    public static event OnInteractionMethod OnInteraction;
    public static event VoidMethod OnDialogClosed;
    public static event VoidMethod OnSecondElapsed;

    private void Update()
    {
        // Ticks are at least one second apart, not exactly one. lastTick takes the frame's time,
        // so with frames at 0.98 s and 1.01 s the tick fires at 1.01 and the next waits until 2.01
        // or later.
        if (Time.time - lastTick < 1)
            return;

        lastTick = Time.time;
        // Each raise checks for null first, because invoking an event with no subscribers would
        // throw.
        if (OnSecondElapsed != null)
        {
            OnSecondElapsed();
        }
    }

    public static void EventInteraction(Unit interactor, Interactive interactive)
    {
        if (OnInteraction != null)
        {
            OnInteraction(interactor, interactive);
        }
    }

    public static void EventDialogClosed()
    {
        Debug.Log("Event fired: OnDialogClosed");
        if (OnDialogClosed != null)
        {
            OnDialogClosed();
        }
    }

    public static void EventDialogOpened(Unit first, Unit second, Dialog d)
    {
        // Arguments are concatenated through their ToString, so a null argument appears as empty
        // text.
        Debug.Log("Event fired: OnDialogOpened {" + first + ", " + second + ", " + d + "}");
        if (OnDialogOpened != null)
        {
            OnDialogOpened(first, second, d);
        }
    }

    public static void EventUnitsInteracted(Unit first, Unit second)
    {
        Debug.Log("Event fired: OnUnitsInteracted {" + first + ", " + second + "}");
        if (OnUnitsInteracted != null)
        {
            OnUnitsInteracted(first, second);
        }
    }

    //called ie. from LocationEnter
    public static void EventLocationReached(Unit unit, int locationId)
    {
        // Every LocationEnter subscribes here and filters by its own id, so one raise reaches all
        // of them.
        if (OnLocationReached != null)
        {
            OnLocationReached(unit, locationId);
        }
    }

    public static void EventKill(Unit killer, Unit victim)
    {
        Debug.Log("Event fired: OnKill {" + killer + ", " + victim + "}");
        if (OnKill != null)
        {
            OnKill(killer, victim);
        }
    }

    public static void EventItemPickedUp(Unit instigator, Item item)
    {
        Debug.Log("Event fired: OnItemPickedUp {" + instigator + ", " + item + "}");
        if (OnItemPickedUp != null)
        {
            OnItemPickedUp(instigator, item);
        }
    }

    public static void EventUnspecified(string what)
    {
        Debug.Log("Event fired: OnUnspecified {" + what + "}");
        if (OnUnspecified != null)
        {
            OnUnspecified(what);
        }
    }

    public static void EventQuestAccepted(Unit unit, Quest quest)
    {
        Debug.Log("Event fired: OnQuestAccepted {" + unit + ", " + quest + "}");
        if (OnQuestAccepted != null)
        {
            OnQuestAccepted(unit, quest);
        }
    }

    public static void EventQuestCompleted(Unit unit, Quest quest)
    {
        Debug.Log("Event fired: OnQuestCompleted {" + unit + ", " + quest + "}");
        if (OnQuestCompleted != null)
        {
            OnQuestCompleted(unit, quest);
        }
    }
}
