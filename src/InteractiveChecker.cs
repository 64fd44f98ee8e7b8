/*
 * Each frame, restores any shaders swapped last frame, casts a ray from the mouse through every
 * camera and highlights the picked object when it has an enabled Interactive component. The pick
 * skips the ignore collider and accepts solid colliders, or triggers tagged "Weapon". Highlighting
 * swaps the shader of each renderer's material on the hit collider and its children to the outline
 * shader, keeping the previous shaders in a parallel array. A right click on a highlighted object
 * calls its Interact with the scene's Player.
 */
using System;
using UnityEngine;

public class InteractiveChecker : MonoBehaviour
{

    /// <summary>
    /// Collider left out of the mouse pick even when it is the nearest hit.
    /// </summary>
    public Collider ignore;

    /// <summary>
    /// Parallel to changed: old[i] is the shader changed[i] had before the outline was applied.
    /// </summary>
    private Shader[] old;
    private Material[] changed;
    private Shader outline;

    // Use this for initialization
    void Start()
    {
        if (outline == null)
        {
            outline = Resources.Load<Shader>("SilhouetteDiffused");
        }
    }

    /// <summary>
    /// minDist restarts for each camera, so the result is the nearest accepted hit along the last
    /// camera's ray that had any accepted hit.
    /// </summary>
    bool RaycastMouse(out RaycastHit hit)
    {
        Vector3 mousePos = Input.mousePosition;
        Camera[] cameras = Camera.allCameras;
        hit = new RaycastHit();
        bool isSomething = false;

        foreach (Camera camera in cameras)
        {
            Ray ray = camera.ScreenPointToRay(mousePos);
            RaycastHit[] hits = Physics.RaycastAll(ray);

            float minDist = float.MaxValue;
            foreach (RaycastHit o in hits)
            {
                if (!o.collider.Equals(ignore) )
                {
                    if (o.collider.isTrigger == false
                        || o.collider.gameObject.tag.Equals("Weapon"))
                    {
                        if (o.distance < minDist)
                        {
                            hit = o;
                            minDist = o.distance;
                            isSomething = true;
                        }
                    }
                }
            }
        }
        return isSomething;
    }

    private void SetOldShaders()
    {
        if (changed == null)
        {
            return;
        }
        for (int i = 0; i < changed.Length; i++)
        {
            changed[i].shader = old[i];
        }
        changed = null;
        old = null;
    }


    // Update is called once per frame
    void Update()
    {

        // Must run before the new highlight is built, because the arrays are overwritten below;
        // without it the materials from last frame would keep the outline.
        SetOldShaders();

        RaycastHit hit;
        bool isSomething = RaycastMouse(out hit);
        if (isSomething
            && hit.collider.HasComponent<Interactive>()
            && hit.collider.GetComponent<Interactive>().enabled)
        {
            // for childs of this object
            Renderer[] renderers = hit.collider.GetComponentsSelfAndChildren<Renderer>();


            changed = new Material[renderers.Length];

            old = new Shader[renderers.Length];
            // Mouse raycast with shaders changing
            for (int i = 0; i < renderers.Length; i++)
            {
                changed[i] = renderers[i].material;
                if(changed[i] != null && changed[i].shader != outline)
                    old[i] = changed[i].shader;

                changed[i].shader = outline;
            }
            if (Input.GetMouseButtonDown(1))
                hit.collider.GetComponent<Interactive>().Interact(FindObjectOfType<Player>());


        }
    }
}
