/*
 * Plays a sound for dialog opening and closing, kills, quest acceptance and completion, and item
 * pickups. One AudioSource serves all six events: each handler swaps in its clip and plays it. A
 * new event therefore cuts off whichever sound was playing.
 */
using UnityEngine;

public class SoundOnEvent : MonoBehaviour {


    public AudioSource source;

    public AudioClip dialogOpen;
    public AudioClip dialogClose;
    public AudioClip kill;
    public AudioClip questAccept;
    public AudioClip questComplete;
    public AudioClip itemPickup;
    
    /// <summary>
    /// Subscribing in Awake registers the handlers before any Start runs, so early events are not
    /// missed.
    /// </summary>
    void Awake()
    {
        EventDispatcher.OnDialogOpened += OnDialogOpenMethod;
        EventDispatcher.OnDialogClosed += OnDialogCloseMethod;
        EventDispatcher.OnQuestCompleted += OnQuestCompleteMethod;
        EventDispatcher.OnQuestAccepted += OnQuestAcceptMethod;
        EventDispatcher.OnKill += OnKillMethod;
        EventDispatcher.OnItemPickedUp += OnItemPickupMethod;
    }

    void MakeSound()
    {
        // A clip left unassigned makes that event silent.
        if (source.clip != null)
            source.Play();
    }

    void OnKillMethod(Unit killer, Unit victim)
    {
        source.clip = kill;
        MakeSound();
    }

    void OnItemPickupMethod(Unit instigator, Item item)
    {
        source.clip = itemPickup;
        MakeSound();
    }

    void OnDialogOpenMethod(Unit first, Unit second, Dialog d)
    {
        source.clip = dialogOpen;
        MakeSound();
    }

    void OnQuestCompleteMethod(Unit unit, Quest quest)
    {
        source.clip = questComplete;
        MakeSound();
    }

    void OnQuestAcceptMethod(Unit unit, Quest quest)
    {
        source.clip = questAccept;
        MakeSound();
    }

    void OnDialogCloseMethod()
    {
        source.clip = dialogClose;
        MakeSound();
    }
}
