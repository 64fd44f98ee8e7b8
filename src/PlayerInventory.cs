using UnityEngine;
using System.Collections.Generic;

public class PlayerInventory : Inventory
{
	/*
		player has default 8 jars to start with and he can acquire
		more potions through certain quests, thus chaging the capacity
		of his inventory.
    */

    // Use this for initialization
    public int capacity = 8;

	// 8 for items and 2 for weapon slots
	List<Transform> locators = new List<Transform>(10);

	/// <summary>
	/// Needs an object tagged "GUI" when Awake runs. Indices 0-7 are LocItem1-8 and 8-9 are the
	/// weapons, and GetLocator depends on this order. Find adds null for a missing path.
	/// </summary>
	void Awake()
	{
		GameObject gui = GameObject.FindGameObjectWithTag("GUI");
		for (int i = 1; i <= 8; i++)
			locators.Add(gui.transform.Find(string.Format("GUIInventory/Locators/LocItem{0}", i)));

		locators.Add(gui.transform.Find("GUIInventory/Locators/LocWeapon1"));
		locators.Add(gui.transform.Find("GUIInventory/Locators/LocWeapon2"));

	} 

	// Update is called once per frame
	void Update ()
	{
	}

	public bool HasItemByName(Names.ItemIds item)
	{
		// Ids below 1 always count as absent.
		if ((int)item < 1)
			return false;
		return FindItemByName(item) != -1;
	}

	public bool HasItem(Item item)
	{
		if (item == null)
			return false;
		return FindItem(item) != -1;
	}

	public override int AddItem(Item item)
	{
		// A null item is rejected before it can take a slot.
		if (item == null)
			return -1;
		return base.AddItem(item);
	}

	/// <summary>
	/// pos must be 0-9; passing the -1 from a failed add throws.
	/// </summary>
	public Vector3 GetLocatorPosition(int pos)
	{
		return locators[pos].position;
	}

	public Transform GetLocator(int pos)
	{
		return locators[pos];
	}
}
