using UnityEngine;

/// <summary>
/// Zachowuje sie podobnie do klasy Control, jednak zakłada
/// tylko interakcje z obiektem (takie jak wyciąganie kluczow).
/// </summary>
[RequireComponent(typeof(Collider))]
public abstract class Interactive : MonoBehaviour {

    /// <summary>
    /// Overrides that skip the base call also skip the interaction event.
    /// </summary>
    public virtual void Interact(Unit unit)
    {
        EventDispatcher.EventInteraction(unit, this);
    }

}
