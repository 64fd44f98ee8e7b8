using UnityEngine;

public class MenuJournal : GUIMenuItem
{
    // Use this for initialization
    private Journal journal;
	void Start ()
    {
        // Looked up once; a Journal added under objectOfInterest after Start is not found.
        journal = objectOfInterest.GetComponentInChildren<Journal>();
	}
	
	// Update is called once per frame
	void Update ()
    {	
	}

    public override void Interact(Unit unit)
    {
        // The base interaction runs before the journal is toggled.
        base.Interact(unit);

        if (journal.inUse)
        {
            journal.CloseJournal();
        }
        else
        {
            journal.OpenJournal();
        }
    }
}
