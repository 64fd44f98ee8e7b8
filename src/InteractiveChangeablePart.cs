/*
 * Swaps a clicked part in the world for the player's current one through
 * Player.ChangeChangeablePart. A missing ChangeablePart or an instigator that is not a player logs
 * a message and stops.
 */
using UnityEngine;

class InteractiveChangeablePart : Interactive {
    public override void Interact(Unit unit)
    {

        ChangeablePart changeablePart = gameObject.GetComponent<ChangeablePart>();
        if (changeablePart == null)
        {
            Debug.LogError("Clicked item has no ChangeablePart component!");
            return;
        }
        if (unit as Player == null)
        {
            Debug.Log("Instigator is not a player.");
            return;
        }

        Player player = (unit as Player);
        base.Interact(unit);
        // A weapon's own interaction is disabled when it is taken and re-enabled on the weapon
        // that is handed back.
        if (changeablePart as Weapon)
        {
            changeablePart.GetComponent<InteractiveChangeablePart>().enabled = false;
        }
        changeablePart = player.ChangeChangeablePart(changeablePart);

        if (changeablePart as Weapon)
        {
            changeablePart.GetComponent<InteractiveChangeablePart>().enabled = true;
        }
    }
}
