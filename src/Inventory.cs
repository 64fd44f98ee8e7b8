using UnityEngine;

public abstract class Inventory : MonoBehaviour
{
	/*
		player has default 8 jars to start with and he can acquire
		more potions through certain quests, thus chaging the capacity
		of his inventory.
	*/

	// Use this for initialization
	private Item[] items = new Item[8];

	void Awake()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Returns the lowest free index, or -1 when all eight are taken.
	/// </summary>
	protected int FindFirstEmpty()
	{
		for (int i = 0; i < 8; i++)
			if (items[i] == null)
				return i;
		return -1;
	}

	/// <summary>
	/// Returns the live array, so changes made by the caller change the inventory.
	/// </summary>
	public Item[] GetItems()
	{
		return items;
	}

	public int FindItemByName(Names.ItemIds item)
	{
		for (int i = 0; i < 8; i++)
			if (items[i] != null && items[i].nameId == item)
				return i;
		return -1;
	}

	/// <summary>
	/// Compares with Equals and returns the first matching slot only.
	/// </summary>
	protected int FindItem(Item item)
	{
		for (int i = 0; i < 8; i++)
			if (items[i] != null && items[i].Equals(item))
				return i;
		return -1;
	}

	/// <summary>
	/// Clears only the first match, and the hole is refilled by the next add.
	/// </summary>
	public int RemoveItemByName(Names.ItemIds item)
	{
		int pos = FindItemByName(item);
		if (pos == -1)
			return pos;
		items[pos] = null;
		return pos;
	}

	public int RemoveItem(Item item)
	{
		int pos = FindItem(item);
		if (pos == -1)
			return pos;
		items[pos] = null;
		return pos;
	}

	/// <summary>
	/// Nothing stops the same item from filling several slots. Returns the slot, or -1 when full.
	/// </summary>
	public virtual int AddItem(Item item)
	{
		int pos = FindFirstEmpty();
		Debug.Log(pos);
		if (pos == -1)
		{
			Debug.LogWarning("insufficent inventory capacity");
			return pos;
		}
		items[pos] = item;
		return pos;
	}
}
