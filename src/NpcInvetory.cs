/*
 * NPC inventory that is filled at Start. It first adds a fresh copy of each template in addList,
 * then 0 to 4 random items, since the integer Random.Range excludes its upper bound. Any item
 * added once all slots are full is refused by AddItem.
 */
using UnityEngine;
using System.Collections.Generic;

public class NpcInvetory : Inventory
{
	public List<Item> addList = new List<Item>();
	void Start()
	{
		foreach (Item i in addList)
		{
			AddItem((Item)Object.Instantiate(i));
		}

		int itemCount = Random.Range(0, 5);
		for(int i = 0; i < itemCount; ++i)
			AddItem(ItemLoader.GetRandomItem());
	}

	// Update is called once per frame
	void Update ()
	{
	}
}
