/*
 * A clickable arrow that pages the Journal on this object or an ancestor back, shrinking slightly
 * while hovered.
 */
using UnityEngine;

public class JournalPrevious : Interactive {

    private Journal journal;
    private Renderer part;
    
	// Use this for initialization
	void Awake () 
    {
        journal = gameObject.GetComponentInParent<Journal>();
        part = gameObject.GetComponent<Renderer>();
	}
    
    void Update()
    {
        // While the journal is open, the arrow shows only if an earlier quest exists. While it is
        // closed, this script leaves the renderer untouched.
        if (journal.inUse)
        {
            UpdateRenderers(journal.HasPreviousQuest());
        }
    }
	
    private void UpdateRenderers(bool value)
    {
        part.enabled = value;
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
            journal.PreviousQuest();
        }
    }
}
