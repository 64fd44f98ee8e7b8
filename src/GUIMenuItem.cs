/*
 * Abstract base for clickable menu objects that shrink by 1.2 while hovered and restore on exit.
 */
using UnityEngine;

public abstract class GUIMenuItem : Interactive {
    public GameObject objectOfInterest;   

    void OnMouseEnter()
    {
        gameObject.transform.localScale /= 1.2f;
    }

    void OnMouseExit()
    {
        gameObject.transform.localScale *= 1.2f;
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
