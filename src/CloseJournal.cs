/*
 * A clickable journal control that shrinks slightly while the mouse is over it. When interacted
 * with, it closes the Journal on this object or an ancestor, but only if that journal is open.
 */
using UnityEngine;

public class CloseJournal : Interactive {

    private Journal journal;

    // Use this for initialization
    void Awake()
    {
        journal = gameObject.GetComponentInParent<Journal>();
    }

    // Update is called once per frame
    void Update () {
	}

    void OnMouseEnter()
    {
        gameObject.transform.localScale /= 1.01f;
    }

    void OnMouseExit()
    {
        gameObject.transform.localScale *= 1.01f;
    }

    public override void Interact(Unit unit)
    {
        base.Interact(unit);
        if (journal.inUse)
        {
            journal.CloseJournal();
        }
    }
}
