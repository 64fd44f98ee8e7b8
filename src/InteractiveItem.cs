/*
 * Moves an item between the world and the player's inventory each time the player interacts with
 * it, with isInInventory recording which side it is on.
 */
using UnityEngine;

class InteractiveItem : Interactive {
    private bool isInInventory = false;
    private Vector3 origScale;
    public Vector3 magicVector = new Vector3(20,20,20);

    public override void Interact(Unit unit)
    {
        base.Interact(unit);
        Item item = GetComponent<Item>();
        if (item == null)
        {
            Debug.LogError("Clicked item has no Item component!");
            return;
        }
        if (unit as Player == null)
        {
            Debug.Log("Instigator is not a player.");
            return;
        }
        Player player = (unit as Player);

        // Dropping removes the item from the inventory, unparents it, places it two units in front
        // of the player and restores the scale saved at pickup.
        if (isInInventory)
        {
            isInInventory = false;
            player.GetPlayerInventory().RemoveItem(item);
            this.gameObject.transform.parent = null;
            this.gameObject.transform.position = player.gameObject.transform.position + player.gameObject.transform.forward * 2;
            //magic - tohle je pro pripad, kdy si v inventari zmenis jinou velikost :D
            this.gameObject.transform.localScale = origScale;
        } else
        {
            int index = player.GetPlayerInventory().AddItem(item);
            // AddItem returns -1 when it places nothing, and then the item stays in the world
            // unchanged.
            if (index != -1)
            {
                EventDispatcher.EventItemPickedUp(player, item);
                isInInventory = true;
                // The world scale is saved before magicVector is applied, then the object is moved
                // to and parented under that slot's locator.
                origScale = this.gameObject.transform.localScale;
                item.gameObject.transform.localScale = magicVector;
                item.gameObject.transform.position = player.GetPlayerInventory().GetLocatorPosition(index);
                item.gameObject.transform.parent = player.GetPlayerInventory().GetLocator(index);
            }
            
        }
    }
}
