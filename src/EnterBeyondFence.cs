/*
 * Repeatedly fires a homing rocket at the player while they are near the launch point. A
 * self-restarting coroutine waits, spawns the Rocket prefab with a RocketController aimed at the
 * unit, and stops rescheduling once the player is dead.
 */
using UnityEngine;
using System.Collections;

public class EnterBeyondFence : MonoBehaviour {

    public Transform rocketStartPosition;

    public GameObject player;

    private Player pl;
	
	private void Start () 
    {
        StartCoroutine("ShootRocket", player.GetComponent<Player>());
        pl = GameObject.Find("Player").GetComponent<Player>();
    }
   
    IEnumerator ShootRocket(Unit u)
    {
        // Random.Range with ints excludes the maximum, so the wait runs from 2.00 to 4.99 seconds.
        yield return new WaitForSeconds(UnityEngine.Random.Range(200, 500) / 100.0f);
        if (Vector3.Distance(player.transform.position, rocketStartPosition.position) < 250
            && !pl.IsDead())
        {
            var rocket = Instantiate(Resources.Load("Rocket")) as GameObject;
            rocket.transform.position = rocketStartPosition.transform.position;
            RocketController houston = rocket.AddComponent<RocketController>();
            houston.SetTrespasser(u.gameObject);
            houston.startPosition = rocket.transform;
        }
        if (!pl.IsDead())
            StartCoroutine("ShootRocket", u);
    }

}
