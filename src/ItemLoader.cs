using UnityEngine;

public static class ItemLoader
{
    public static Names.ItemIds[] unique = new[] {Names.ItemIds.PENDANT};

    static private int currentId = 1;
    public static int GetNextItemId()
    {
        // Starts at 1 and counts upward for the whole session.
        return currentId++;
    }

    public static Item GetRandomItem()
    {
        // Ids start at 1 and the integer Range excludes its upper bound, so every id can come up.
        return GetItem(Random.Range(1, System.Enum.GetNames(typeof (Names.ItemIds)).Length + 1));
    }

    private static bool IsUnique(int itemId)
    {
        foreach(var id in unique)
        {
            if ((int)id == itemId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Makes an item as the scene's items are made, hidden until its NPC tosses it out; a unique
    /// or unknown id gives none.
    /// </summary>
    public static Item GetItem(int itemId)
    {
        if (IsUnique(itemId) || !System.Enum.IsDefined(typeof (Names.ItemIds), itemId))
            return null;
        GameObject itemObject = new GameObject();
        Item item = itemObject.AddComponent<Item>();
        item.nameId = (Names.ItemIds) itemId;
        itemObject.AddComponent<BoxCollider>();
        itemObject.AddComponent<InteractiveItem>();
        itemObject.SetActive(false);
        return item;
    }
}
