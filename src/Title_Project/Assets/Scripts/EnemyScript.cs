/*
 * Lets an enemy shoot straight ahead at the player and be destroyed by damage. Each frame a
 * forward ray is cast; if it hits the player while the enemy is not reloading, the player loses 1
 * health, reloading is set and a smoke effect is spawned. The reload block below clears the flag
 * after internalReloadTime seconds. GunScript lowers this enemy's health from outside.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyScript : MonoBehaviour
{
    public GameObject smokeasset;
    public AudioSource shotsounder;
    public AudioSource emptysounder;
    public float internalReloadTime;
    public float health;

    float internalReloadTimer;
    public bool reloading;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Bit 9 is set and then inverted, so the ray checks every layer except layer 9.
        int mask = 1 << 9;
        mask = ~mask;
        RaycastHit hit;
        if (Physics.Raycast(gameObject.transform.position, gameObject.transform.TransformDirection(Vector3.forward), out hit, 250, mask))
        {
            if (hit.transform.gameObject.CompareTag("Player"))
            {
                if (reloading == false)
                {
                    hit.transform.gameObject.GetComponent<NewPlayerMovement>().health -= 1;
                    shotsounder.Play();
                    internalReloadTimer = 0;
                    reloading = true;
                    StartCoroutine(EnemyShot());
                }
                else if (reloading == true)
                {
                    // While reloading, every frame that still sees the player plays the empty
                    // sound again.
                    emptysounder.Play();
                }
            }
        }
        #region Internal Reloader
        // The timer counts up to internalReloadTime and the flag is cleared on the following
        // frame, so the gap is slightly longer than that time.
        if (reloading == true)
        {
            if(internalReloadTimer < internalReloadTime)
            {
                internalReloadTimer += Time.deltaTime;
            }
            else if(internalReloadTimer >= internalReloadTime)
            {
                internalReloadTimer = 0;
                reloading = false;
            }
        }

        #endregion
        if(health == 0)
        {
            Destroy(this.gameObject);
        }
    }
    IEnumerator EnemyShot()
    {
        GameObject smokey = Instantiate(smokeasset, gameObject.transform.position, gameObject.transform.localRotation);
        yield return new WaitForSeconds(3.5f);
        
        Destroy(smokey, 0f);
    }
}
