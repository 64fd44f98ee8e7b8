/*
 * A one-shot mine. The first time a living player enters the trigger, it spawns an explosion
 * effect and removes it after four seconds. At 0.7 seconds it swaps the player for a ragdoll and
 * kills them.
 */
using UnityEngine;
using System.Collections;

public class MineLocationEnter : MonoBehaviour {

    private bool activated = false;

        //object entered the trigger
    private void OnTriggerEnter(Collider other)
    {
            // The activated flag, not the enabled switch, blocks repeat triggers, since Unity
            // sends trigger messages to disabled scripts too.
            if (activated)
                return; 

            Unit unit;
            if (!other.TryGetComponent<Unit>(out unit))
                return;
            
            if (!(unit is Player)|| (unit as Player).IsDead())
                return;

            enabled = false;
            activated = true;
            GameObject smoke = (GameObject)GameObject.Instantiate(Resources.Load("Explosion"));
            smoke.transform.position = this.gameObject.transform.position;
            StartCoroutine("DeleteExplosion", smoke); 
            StartCoroutine("SlowlyDie", unit);
     
    }
    
    IEnumerator SlowlyDie(Unit u)
    {
        yield return new WaitForSeconds(0.7f);
        // The ragdoll is placed at the player's position before Die runs.
        GameObject ragdoll = (GameObject) GameObject.Instantiate((u as Player).ragdollPrefab);
        ragdoll.transform.position = (u as Player).gameObject.transform.position;

        (u as Player).Die();
        if (GameObject.Find("Rusty_proper") != null)
        {
            GameObject.Find("Rusty_proper").SetActive(false);
        }
    }

    IEnumerator DeleteExplosion(GameObject explosion)
    {
        yield return new WaitForSeconds(4.0f);
        Destroy(explosion);
    }
}
