/*
 * Moves a rocket straight up with small horizontal jitter until its counted height reaches 100,
 * then flies it toward the trespasser while speeding up. It re-aims each frame while the counted
 * height is above 50, and keeps its last heading after that. On a collision it spawns an
 * "Explosion" resource, kills the tagged Player if within 5 units and alive, and after 4 seconds
 * removes the explosion and deactivates the rocket. SetTrespasser must be called before the climb
 * ends, because aiming reads the target.
 */
using UnityEngine;
using System.Collections;

public class RocketController : MonoBehaviour
{
    private const float MAX_HEIGHT = 100f;
    private const float SPEED = 60f;
    private const float ACCEL = 32f;
    public Transform startPosition;
    [SerializeField]
    private float height;
    private GameObject trespasser;
    private Vector3 orientation;
    private float currentSpeed = SPEED;
    private Vector3 downVector = -Vector3.up;
    private bool firstPhase = true;
    
    void Start()
    {
        orientation = new Vector3(0, 1f, 0);
    }

    void Update()
    {
        if (firstPhase)
        {
            FlyUp();
        }
        else
        {
            FlyAtTrespasser();
        }
    }

    void FlyUp()
    {
        // Checked before the move, so the frame that reaches 100 still climbs, and the switch
        // takes effect next frame. At 60 units/s and dt 0.02 each frame adds 1.2.
        if (height >= MAX_HEIGHT)
        {
            firstPhase = false;
        }
             
        float dtime = Time.deltaTime;
        height += dtime * currentSpeed;

        Vector3 vec = new Vector3();
        vec.y += gameObject.transform.position.y + dtime * currentSpeed;
        // The float Random.Range gives a jitter between -0.125 and 0.125 either way.
        vec.x += gameObject.transform.position.x + Random.Range(-1f, 1f) / 8f;
        vec.z += gameObject.transform.position.z + Random.Range(-1f, 1f) / 8f;

        gameObject.transform.position = vec; 
    }

    void FlyAtTrespasser()
    {
        if (height > 50f)
        {
            FixOnTarget();
        }
        // Speed grows by 32 units/s every second from its starting 60.
        currentSpeed += ACCEL * Time.deltaTime;
        // The dot product is -1 when heading straight up and +1 straight down, so a dive lowers
        // the counter 1.5× faster than the real drop, e.g. a 1.2 unit dive lowers it by 1.8.
        height -= Vector3.Dot(downVector, orientation.normalized) * currentSpeed * Time.deltaTime * 1.5f;
        gameObject.transform.position = gameObject.transform.position + orientation.normalized * currentSpeed * Time.deltaTime;
    }

    void FixOnTarget()
    {
        orientation = trespasser.gameObject.transform.position - gameObject.transform.position;
        // The rocket's up axis is turned onto the aim, from its upright pose, by the angle in degrees.
        transform.rotation = Quaternion.AngleAxis(- Mathf.Acos(Vector3.Dot(-downVector, orientation.normalized)) * Mathf.Rad2Deg, Vector3.Cross(downVector, orientation.normalized));
    }

    public void SetTrespasser(GameObject target)
    {
        this.trespasser = target;
    }

    void OnCollisionEnter(Collision other)
    {
        GameObject go = (GameObject)Instantiate(Resources.Load("Explosion"));
        go.transform.position = gameObject.transform.position;

        GameObject player = GameObject.FindGameObjectWithTag("Player");
        // Only the Player is checked: other units near the blast take no damage here.
        if (Vector3.Distance(gameObject.transform.position, player.transform.position) < 5f
            && !player.GetComponent<Player>().IsDead())
        {
            QuicklyAndSilentlyDie(player.GetComponent<Player>());
        }

        // Started by name, so the coroutine can take the explosion as its argument.
        StartCoroutine("DeleteExplosion", go);
    }

    void QuicklyAndSilentlyDie(Unit u)
    {
        // The ragdoll prefab is placed at the player's position before Die() marks the player dead
        // and sets health to 0.
        GameObject go = (GameObject)Instantiate(((u as Player).ragdollPrefab));
        go.transform.position = (u as Player).gameObject.transform.position;

        (u as Player).Die();

        GameObject rusty = GameObject.Find("Rusty_proper");
        if (rusty != null)
        {
            rusty.SetActive(false);
        }
    }

    IEnumerator DeleteExplosion(GameObject explosion)
    {
        yield return new WaitForSeconds(4);

        Destroy(explosion);
        // The rocket is deactivated, not destroyed, so its object stays in the scene.
        gameObject.SetActive(false);
    }

}
