/*
 * An in-world quest journal that shows the player's quests one at a time. inUse starts true, and
 * Awake flips it to false, hiding every child renderer. OpenJournal and CloseJournal each flip it
 * again, and OpenJournal also takes a fresh quest iterator. OnGUI draws the current quest only
 * while the journal is open.
 */
using System.Collections.Generic;
using UnityEngine;

public class Journal : MonoBehaviour
{
    public GameObject playerObject;
    
    private QuestLog log;
    private Renderer[] parts;

    public GUISkin skin;

    private QuestLog.QuestIterator qiter;

    public bool inUse = true;

    public float wX = 180;
    public float wY = 250;
    public float posY = 200;

    private Vector2 scrollPosition = new Vector2();

    // Use this for initialization
    void Awake()
    {
        parts = gameObject.GetComponentsInChildren<Renderer>();
        UpdateRenderers();
        log = playerObject.GetComponent<Player>().QuestLog;
    }

    void OnGUI()
    {
        if (inUse)
        {
            DisplayQuest();
        }
    }

    /// <summary>
    /// Paging is guarded, so a call at either end, or before any iterator exists, does nothing.
    /// </summary>
    public void NextQuest()
    {
        if(HasNextQuest())
            qiter.Next();
    }

    public bool HasNextQuest()
    {
        return qiter != null && qiter.HasNext();
    }
    public bool HasPreviousQuest()
    {
        return qiter != null && qiter.HasPrevious();
    }

    public void PreviousQuest()
    {
        if (HasPreviousQuest())
            qiter.Previous();
    }

    private void GetQuests()
    {
        qiter = log.GetQuestIterator();
    }

    private void DisplayQuest()
    {
        if (qiter.HasActiveQuests())
        {
            Quest quest = qiter.Current();
            // Completed wins over failed: a quest that is both forced complete and failed shows
            // "(completed)".
            string status = quest.IsComplete() || quest.forceComplete ? "\n(completed)" : quest.IsFailed() || quest.forceFailed ? "\n(failed)" : string.Empty; 
            // The area starts 90 px left of centre, half the default width of 180. Its top is posY
            // above the centre, so on a 1080 px screen with posY 200 it starts at y = 340.
            GUILayout.BeginArea(new Rect(Screen.width / 2 - 90, Screen.height/2 - posY, wX, wY), quest.Name + status, skin.box);
            GUILayout.Label("\n");
            scrollPosition = GUILayout.BeginScrollView(scrollPosition);
            GUILayout.Label(quest.GetText());
            GUILayout.EndScrollView();
            GUILayout.EndArea();
        }
    }

    public void DisplayQuestStatus()
    {
        IEnumerable<Quest> quests = GameObject.Find("Player").GetComponentInParent<Player>().QuestLog.GetQuests();
        int k = 0;
        GUI.skin.label.wordWrap = true;
        TextAnchor tana = skin.label.alignment;
        skin.label.alignment = TextAnchor.MiddleCenter;
        GUILayout.BeginArea(new Rect(Screen.width / 2 - 90, Screen.height / 2 - posY, wX, wY), "Quests", skin.box);
        foreach (Quest q in quests)
        {
            // Flexible space before each label and after the last spreads the quest texts evenly
            // down the area.
            GUILayout.FlexibleSpace();
            GUILayout.Label(q.GetText());
            ++k;
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndArea();
        skin.label.alignment = tana;
    }

    public void OpenJournal()
    {
        UpdateRenderers();
        GetQuests();
    }

    public void CloseJournal()
    {
        UpdateRenderers();
    }

    private void UpdateRenderers()
    {
        inUse = !inUse;
        foreach (var item in parts)
        {
            item.renderer.enabled = inUse;
        }
    }
}
