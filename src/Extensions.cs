/*
 * Extension methods on Component that find components on the object itself and, for two of them,
 * on its descendants too. GetComponentSelfOrChildren checks the object first, then searches its
 * children. GetComponentsSelfAndChildren joins the object's own components with those found in
 * children, dropping child results that sit on the object itself.
 */
using UnityEngine;

public static class Extensions
{
    public static bool HasComponent<T>(this Component comp) where T : Component
    {
        return comp.GetComponent<T>() != null;
    }

    public static bool TryGetComponent<T>(this Component c, out T component) where T : Component
    {
        component = c.GetComponent<T>();
        if (component != null)
            return true;

        return false;
    }

    public static T[] GetComponentsSelfAndChildren<T>(this Component comp) where T : Component
    {
        T[] components = comp.GetComponents<T>();

        T[] childcomponents = null;
        // With no children, the child search is skipped and an empty array keeps the length sum
        // below valid.
        if (comp.transform.childCount > 0)
        {
            // GetComponentsInChildren includes the object itself, whose components are already in.
            childcomponents = System.Array.FindAll(comp.GetComponentsInChildren<T>(), c => c.gameObject != comp.gameObject);
        }
        else
            childcomponents = new T[0];

        // Own components fill the front and child components follow, so with 2 own and 3 child
        // results the child entries land at indices 2 to 4.
        T[] all = new T[components.Length + childcomponents.Length];
        int ccount = 0;
        int count = 0;
        foreach (T c in components)
            all[ccount++] = components[count++];

        count = 0;
        foreach (T c in childcomponents)
            all[ccount++] = childcomponents[count++];

        return all;
    }

    public static T GetComponentSelfOrChildren<T>(this Component comp) where T : Component
    {
        T component = null;
        if (comp.TryGetComponent<T>(out component))
        {
            return component;
        }
        component = comp.GetComponentInChildren<T>();
        if (component != null)
            return component;

        return null;
    }

}
