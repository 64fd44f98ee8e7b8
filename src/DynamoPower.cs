/*
 * Drives a dynamo's rotation animation and derives energy output from its current speed. Its
 * renderers are visible only while it runs, through one toggle that flips inUse in Awake,
 * AnimateHorsePower and StopAnimating. Starting and stopping must therefore alternate.
 */
using UnityEngine;

public class DynamoPower : MonoBehaviour {
    public const float GENERATION_PER_SEC = 20.0f;

    public bool inUse = true;

    private Renderer[] parts;

    private float speed = 0;

    // Use this for initialization
    void Awake()
    {
        parts = gameObject.GetComponentsInChildren<Renderer>();
        UpdateRenderers();
    }

    /// <summary>
    /// Returns generated energy.
    /// </summary>
    public float CollectGeneratedEnergy(float timeFractionSec)
    {
        // Output is linear in speed and time: at speed 0.5 over 0.1 s it yields 20 × 0.5 × 0.1 =
        // 1. After StopAnimating the speed is 0, so it yields 0.
        return GENERATION_PER_SEC * speed * timeFractionSec;
    }

    public void SetAnimationSpeed(float speed)
    {
        this.speed = speed;
        // Keeps the animation's playback rate and the energy rate tied to the same value.
        animation["DynamoRotation"].speed = speed;
    }
  
    public void AnimateHorsePower()
    {
        animation.Play("DynamoRotation");
        animation["DynamoRotation"].speed = speed;
        UpdateRenderers();
        Debug.Log("dynamo started");
    }

    public void StopAnimating()
    {
        speed = 0;
        animation.Stop("DynamoRotation");
        UpdateRenderers();
        Debug.Log("dynamo stopped");
    }	
  
    private void UpdateRenderers()
    {
        inUse = !inUse;
        foreach (var item in parts)
        {
            item.renderer.enabled = inUse;
        }
    }

    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
