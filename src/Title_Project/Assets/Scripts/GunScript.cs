/*
 * Drives the player's gun: firing by a raycast from the view object, a timed reload shown by a
 * colour bar, and leaning and aiming by easing the camera and gun toward stored local positions. A
 * shot spends one ammo, damages an enemy or removes a door, and starts the recoil and smoke
 * coroutines. smokewait sets reloading, which blocks further shots until shottimer reaches
 * shottime. NewPlayerMovement adds ammo and shifts defaultPos and aimPos when the player lands.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GunScript : MonoBehaviour
{
    public bool aiming;
    public bool reloading;
    public Image reticle;
    public Image ammoreloadbar;
    public Text ammocounter;
    public Color reloadstart;
    public Color reloadend;
    Color activeColor;
    public float shottime = 30;
    public AudioSource shotsounder;
    public AudioSource reloadsounder;
    public GameObject playerview;
    public GameObject smokeobject;
    public Vector3 defaultPos;
    public Vector3 aimPos;
    public Vector3 cameraDefaultPos;
    public Vector3 cameraAimPos;
    public float aimSpeed;
    public float shottimer;
    public float ammo;
    // Start is called before the first frame update
    void Start()
    {
        ammoreloadbar.color = reloadend;
        activeColor = ammoreloadbar.color;
    }

    // Update is called once per frame
    void Update()
    {
        ammocounter.text = "Ammo: " + ammo;

        #region Controller Aim
        // A lean press shifts both camera targets sideways and lowers the aim target. The matching
        // release below applies the exact inverse, so the offsets return to zero.
        if (Input.GetButtonDown("LeanLeft"))
        {
            cameraDefaultPos.x -= 1;
            cameraAimPos.x -= 1.5f;
            cameraAimPos.y -= 0.5f;
        }
        else if (Input.GetButtonDown("LeanRight"))
        {
            cameraDefaultPos.x += 1;
            cameraAimPos.x += 1.5f;
            cameraAimPos.y -= 0.5f;
        }
        if (Input.GetButtonUp("LeanLeft"))
        {
            cameraDefaultPos.x += 1;
            cameraAimPos.x += 1.5f;
            cameraAimPos.y += 0.5f;
        }
        else if (Input.GetButtonUp("LeanRight"))
        {
            cameraDefaultPos.x -= 1;
            cameraAimPos.x -= 1.5f;
            cameraAimPos.y += 0.5f;
        }
        #endregion

        #region controller draw and use gun
        // The trigger axis is read on every frame it is held. smokewait sets reloading before
        // StartCoroutine returns, so a held trigger fires once per reload.
        if (Input.GetAxis("ControllerFire1") != 0)
        {
            if (reloading == false && ammo > 0)
            {
                ammo -= 1;
                // The 1000-unit ray can hit every layer except layer 9.
                int mask = 1 << 9;
                mask = ~mask;
                RaycastHit hit;
                if (Physics.Raycast(playerview.transform.position, playerview.transform.TransformDirection(Vector3.forward), out hit, 1000f, mask))
                {
                    if (hit.transform.gameObject.CompareTag("door"))
                    {
                        Destroy(hit.transform.gameObject);
                    }
                    if(hit.transform.gameObject.CompareTag("enemy"))
                    {
                        // Expects every enemy-tagged object to carry EnemyScript, which destroys
                        // its object once health reaches 0.
                        hit.transform.gameObject.GetComponent<EnemyScript>().health -= 1;
                    }
                }
                shotsounder.Play();
                StartCoroutine(recoil());
                StartCoroutine(smokewait());
            }
            else
            {
                reloadsounder.Play();
                StartCoroutine(clickwait());
            }
        }
        #endregion
        #region gun code
        if (Input.GetButtonDown("Fire1"))
        {
            if (reloading == false && ammo > 0)
            {
                ammo -= 1;
                int mask = 1 << 9;
                mask = ~mask;
                RaycastHit hit;

                if (Physics.Raycast(playerview.transform.position, playerview.transform.TransformDirection(Vector3.forward), out hit, 1000f, mask))
                {
                    if (hit.transform.gameObject.CompareTag("door"))
                    {
                        Destroy(hit.transform.gameObject);
                    }
                    if(hit.transform.gameObject.CompareTag("enemy"))
                    {
                        hit.transform.gameObject.GetComponent<EnemyScript>().health -= 1;
                    }
                }
                shotsounder.Play();
                StartCoroutine(recoil());
                StartCoroutine(smokewait());
            }
            else
            {
                reloadsounder.Play();
            }
        }
        #endregion
        #region gun reload ui
        // The bar jumps to reloadstart and blends back toward reloadend as shottimer/shottime goes
        // from 0 to 1. With shottime 30 and 15 seconds elapsed, it is halfway.
        if (reloading == true)
        {
            activeColor = reloadstart;
            if(shottimer < shottime)
            {
                shottimer += Time.deltaTime;
            }
            else if (shottimer >= shottime)
            {
                reloading = false;
            }
            activeColor = Vector4.Lerp(activeColor, reloadend, shottimer/shottime);
            ammoreloadbar.color = activeColor;
        }
        #endregion
        #region aim
        // Lerp with Time.deltaTime * aimSpeed moves a fixed share of the remaining gap each frame,
        // which gives an ease-in. With aimSpeed 10 at 60 fps, about a sixth of the gap closes per
        // frame.
        if ((Input.GetButton("Fire2") || Input.GetAxis("ControllerFire2") != 0))
        {
            playerview.transform.localPosition = Vector3.Lerp(playerview.transform.localPosition, cameraAimPos, Time.deltaTime * aimSpeed);
            this.transform.localPosition = Vector3.Lerp(transform.localPosition, aimPos, Time.deltaTime * aimSpeed);
            reticle.gameObject.SetActive(false);
        }
        else
        {
            playerview.transform.localPosition = Vector3.Lerp(playerview.transform.localPosition, cameraDefaultPos, Time.deltaTime * aimSpeed);
            this.transform.localPosition = Vector3.Lerp(transform.localPosition, defaultPos, Time.deltaTime * aimSpeed);
            reticle.gameObject.SetActive(true);
        }
        #endregion
    }
    IEnumerator smokewait()
    {
        // The smoke is spawned 7.5 units to the gun's right and destroyed after 3.5 seconds. The
        // reload flag and timer are set before the first yield, so they take effect at once.
        GameObject smokey = Instantiate(smokeobject, gameObject.transform.position + (this.transform.right * 7.5f), this.transform.localRotation);
        reloading = true;
        shottimer = 0;
        yield return new WaitForSeconds(3.5f);
        Destroy(smokey, 0f);

    }
    IEnumerator recoil()
    {
        // Pulling both targets back makes the aim Lerp drag the gun backward. The same amounts are
        // added back after 0.5 seconds.
        defaultPos.z -= 1;
        aimPos.z -= 0.02f;
        yield return new WaitForSeconds(0.5f);
        defaultPos.z += 1;
        aimPos.z += 0.02f;
    }
    IEnumerator clickwait()
    {
        yield return new WaitForSeconds(0.25f);
    }
}
