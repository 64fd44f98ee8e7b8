/*
 * Each frame, sets the object's x position from positionFromEdge scaled for the chosen camera's
 * aspect ratio relative to 4:3.
 */
using UnityEngine;

public class Position : MonoBehaviour
{
    public float positionFromEdge;
    public bool fromLeft;

    private Camera guiCam;
    // Use this for initialization
    void Start ()
    {
        // The first camera whose tag is not "GuiCamera" is kept.
        foreach (Camera camera in Camera.allCameras)
        {
            if(!camera.tag.Equals("GuiCamera"))
            {
                guiCam = camera;
                break;
            }
        }
    }
	
    // Update is called once per frame
    void Update()
    {
        if (fromLeft)
        {
            Vector3 temp = this.gameObject.transform.position;
            // The ratio r is aspect divided by 4/3, and x becomes p*r + 0.3*p*(r-1). At 16:9, r is
            // about 1.333, so p = 10 gives about 13.33 + 1 = 14.33, while at 4:3 x equals p.
            temp.x = (positionFromEdge * guiCam.aspect / (4f / 3f)) + 
                ((positionFromEdge * 0.3f) * ((guiCam.aspect / (4f / 3f)) - 1));
            this.gameObject.transform.position = temp;
        }
        else
        {
            Vector3 temp = this.gameObject.transform.position;
            temp.x = (positionFromEdge * guiCam.aspect / (4f / 3f)) +
                ((positionFromEdge * 0.3f) * ((guiCam.aspect / (4f / 3f)) - 1));
            this.gameObject.transform.position = temp;
        }
    }
}
