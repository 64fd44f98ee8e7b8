/*
 * Places weapon shadow objects on inventory locator points and keeps their scale in step as
 * weapons move between main and off hand or are dropped. All scale changes multiply or divide by
 * Weapon.SCALE relative to the current size. Each change therefore needs its inverse to return a
 * shadow to its earlier size.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIInventory : MonoBehaviour
{
    public Transform shadows;
    /// <summary>
    /// Filled in Awake with ten entries: indices 0 to 7 are LocItem1 to LocItem8, and 8 and 9 are
    /// LocWeapon1 and LocWeapon2. A child that Find cannot locate leaves a null entry.
    /// </summary>
    private List<Transform> locators = new List<Transform>(10);

    void Awake()
    {
        for (int i = 1; i <= 8; i++)
        {
            locators.Add(gameObject.transform.Find(string.Format("Locators/LocItem{0}",i)));
        }

        locators.Add(gameObject.transform.Find("Locators/LocWeapon1"));
        locators.Add(gameObject.transform.Find("Locators/LocWeapon2"));
    }

    // Update is called once per frame
    void Update () {
	}

    public void SetShadowWeapon(Weapon weapon, Transform loc)
    {
        SetShadowWeapon(weapon, loc, 1);
    }

    public void SetShadowWeapon(Weapon weapon, Transform loc, float scale)
    {
        GameObject shadow = weapon.GetShadowWeapon();
        shadow.gameObject.transform.localScale *= scale;    
        // Setting the parent afterwards keeps the world pose just copied, so the shadow sits
        // exactly on the locator.
        shadow.gameObject.transform.position = loc.position;
        shadow.gameObject.transform.rotation = loc.rotation;
        shadow.gameObject.transform.parent = loc;
    }

    /// <summary>
    /// Applies opposite factors to the two weapons, so swapping hands twice restores both sizes.
    /// </summary>
    public void RescaleShadowWeapons(Weapon main, Weapon off)
    {
        if (main != null)
        {
            main.GetShadowWeapon().transform.localScale /= Weapon.SCALE;
        }

        if (off != null)
        {
            off.GetShadowWeapon().transform.localScale *= Weapon.SCALE;
        }
           
    }

    public void DropShadowWeapon(Weapon weapon, bool wasMain)
    {
        weapon.GetShadowWeapon().gameObject.transform.parent = shadows;
        weapon.GetShadowWeapon().gameObject.transform.position = shadows.position;
        if (wasMain)
        {
            weapon.GetShadowWeapon().gameObject.transform.localScale /= Weapon.SCALE;
        }
        else
        {
            weapon.GetShadowWeapon().gameObject.transform.localScale *= Weapon.SCALE;
        }
    }
}
