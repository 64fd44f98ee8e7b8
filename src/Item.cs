/*
 * Item component whose identity is a per-instance id taken from ItemLoader's counter in Awake.
 * Equals and GetHashCode use that id, so two objects of the same nameId kind still differ.
 */
using UnityEngine;

public class Item : MonoBehaviour {
    public new string name;
    public Names.ItemIds nameId;

    [SerializeField]
    private int id;

	// Use this for initialization
    void Awake()
    {
        id = ItemLoader.GetNextItemId();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public int GetId()
    {
        return id;
    }

    public override bool Equals(object o)
    {
        Item item = o as Item;
        if (item != null)
        {
            return this.id == item.GetId();
        }
        return false;
    }

    public override int GetHashCode()
    {
        return this.id;
    }
}
