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
        // The exclusive upper bound is count-1, so with 2 ids only index 0 comes up.
        return GetItem(Random.Range(0, System.Enum.GetNames(typeof (Names.ItemIds)).Length - 1));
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

    public static Item GetItem(int itemId)
    {
        return null;
    }
}
