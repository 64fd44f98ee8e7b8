/*
 * Pick-up quest that, after OnStart, counts Player pickups of items whose nameId equals itemId. It
 * keeps each item's instance id so that picking up the same object again adds nothing. Reaching
 * pickCount completes the quest, which unsubscribes and clears that many matching items from the
 * player's inventory.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public abstract class PickUpQuest : Quest {

    protected int count = 0;
    protected int itemId;
    protected int pickCount = 1;


    List<int> idsPicked = new List<int>();

    public override void OnStart()
    {
        base.OnStart();
        EventDispatcher.OnItemPickedUp += ProcessPickUp;
    }

    private void ProcessPickUp(Unit instigator, Item item)
    {
        Debug.Log((item != null && (int)item.nameId == itemId));
        if (instigator as Player && item != null && (int)item.nameId == itemId  && !idsPicked.Contains(item.GetId()))
        {
            count++;
            GameGui.DisplayText(String.Format("Sebráno {0} z {1}.", count, pickCount), 10);
            idsPicked.Add(item.GetId());
            CheckComplete();
        }
    }

    protected override void OnComplete()
    {
        EventDispatcher.OnItemPickedUp -= ProcessPickUp;
        base.OnComplete();
        PlayerInventory playerInventory = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().GetPlayerInventory();
        // Takes pickCount items of this kind out of the inventory, and their objects off the HUD,
        // once the quest is complete.
        for (int i = 0; i < pickCount; i++)
        {
            // Each pass finds one matching slot, destroys its object if found, then asks the
            // inventory to remove that kind by name; with pickCount 3 this runs three times.
            int pos = playerInventory.FindItemByName((Names.ItemIds)itemId);
            if (pos != -1)
                GameObject.Destroy(playerInventory.GetItems()[pos].gameObject);
            playerInventory.RemoveItemByName((Names.ItemIds)itemId);
        }
    }

    public override bool IsComplete()
    {
        return count >= pickCount;
    }

    public override bool IsFailed()
    {
        return false;
    }
}
