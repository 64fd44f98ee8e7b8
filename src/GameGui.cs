/*
 * Draws the on-screen text layer: the open dialog, timed banners for completed or failed quests,
 * and timed event messages. Other code queues messages through the static DisplayText. Quest
 * completion and dialog open and close arrive through EventDispatcher subscriptions made in Start.
 * Each OnGUI pass draws the dialog, then quest banners, then messages, counting timers down on
 * repaint and removing entries whose time runs out.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameGui : MonoBehaviour {
    
    /// <summary>
    /// strings and stringTimes are parallel lists: strings[i] stays on screen until stringTimes[i],
    /// its remaining seconds, drops below zero. Both lists are added to and removed from together.
    /// </summary>
    public static List<string> strings = new List<string>();
    public static List<float> stringTimes = new List<float>();
    public static void DisplayText(string text, float time)
    {
        strings.Add(text);
        stringTimes.Add(time);
    }
    public static void DisplayText(string text)
    {
        strings.Add(text);
        stringTimes.Add(4);
    }

    public GUISkin skin;
    
    private PlayerInventory inventory;
    
    private List<Quest> quests = new List<Quest>();
    private List<float> questTimes = new List<float>();
    /// <summary>
    /// Static, so the dialog chosen by the event handlers is shared by every GameGui.
    /// </summary>
    private static Dialog dialog;
    
    // Use this for initialization
    void Start () 
    {
        // Get the inventory on this game object. If we haven't attached one, we display an error
        inventory = GetComponent<PlayerInventory>();
        if ( inventory == null)
            Debug.LogError("Player has no inventory attached.");

        EventDispatcher.OnQuestCompleted += OnQuestCompleted;
        EventDispatcher.OnDialogOpened += OnDialogOpened;
        EventDispatcher.OnDialogClosed += OnDialogClosed;    
    }

    void OnGUI()
    {
        GUI.skin = skin;
        if (dialog != null)
        {
            dialog.DialogAction(skin);
        }

        DisplayCompletedQuests();
        DisplayEvents();
    }

    private static void DisplayEvents()
    {      
            if (strings.Count > 0)
            {
                // The shared label style is changed for this block and restored afterwards, so
                // other GUI code keeps its own font size and alignment.
                int curFSize = GUI.skin.label.fontSize;
                TextAnchor curalign = GUI.skin.label.alignment;
 
                GUI.skin.label.fontSize = 18;
                GUI.skin.label.alignment = TextAnchor.MiddleCenter;

                for(int i = 0; i < strings.Count; i++)
                {
                    // Each message gets a 50-pixel row from the top, so the third message (i = 2)
                    // is drawn at y = 100.
                    GUI.Label(new Rect(0, 50*i, Screen.width, 50), strings[i], GUI.skin.label);
                    // OnGUI can run several times a frame, so timers count down only on the
                    // repaint.
                    if (Event.current.type == EventType.Repaint)
                        stringTimes[i] -= Time.deltaTime;
                    if (stringTimes[i] < 0)
                    {
                        stringTimes.RemoveAt(i);
                        strings.RemoveAt(i);
                    }
                }

                GUI.skin.label.alignment = curalign;
                GUI.skin.label.fontSize = curFSize;
            }
    }

    private void DisplayCompletedQuests()
    {
        if (quests.Count > 0)
        {
            int curFSize = GUI.skin.label.fontSize;
            TextAnchor curalign = GUI.skin.label.alignment;

            GUI.skin.label.fontSize = 30;
            GUI.skin.label.alignment = TextAnchor.MiddleCenter;

            for (int i = 0; i < quests.Count; i++)
            {
                string message = quests[i].IsFailed() ? " failed!" : " completed!";
                // Quest banners start an eighth of the way down. On a 1080 px screen the second
                // banner sits at 135 + 50 = 185.
                GUI.Label(new Rect(0, Screen.height/8 + 50 * i, Screen.width, 50), quests[i].Name + message);
                if (Event.current.type == EventType.Repaint)
                    questTimes[i] -= Time.deltaTime;
                if (questTimes[i] < 0)
                {
                    questTimes.RemoveAt(i);
                    quests.RemoveAt(i);
                }
            }

            GUI.skin.label.alignment = curalign;
            GUI.skin.label.fontSize = curFSize;
        }
    }

    public void OnQuestCompleted(Unit unit, Quest quest)
    {
        quests.Add(quest);
        // Banners stay for 20 seconds, five times the default message time.
        questTimes.Add(20);
    }

    private void OnDialogOpened(Unit unit, Unit unit2, Dialog d)
    {
        dialog = d;
    }

    private void OnDialogClosed()
    {
        dialog = null;
    }
}
