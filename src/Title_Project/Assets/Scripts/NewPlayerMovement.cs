/*
 * Moves and turns the player body, pitches the camera, tracks ground contact and health, and
 * handles pickups by looking at or touching boxes. Movement sets the Rigidbody velocity directly
 * each frame. Ground collisions count contacts for jumping and nudge the gun's stored positions. A
 * 5-unit camera ray both labels the box in view and, on Interact, uses it up into ammo on
 * GunScript or health here. EnemyScript lowers health from outside.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewPlayerMovement : MonoBehaviour
{
    /// <summary>
    /// Lets the very first ground contact skip the drop in gun position that later landings apply.
    /// </summary>
    public bool hitfirst = true;
    public float scaler;
    public float rotatscaler;
    public float jumpscaler;
    public float leanspeed;

    public float health;
    public GameObject playercam;
    public GameObject gun;
    Rigidbody rb;

    public bool grounded;
    /// <summary>
    /// Number of ground colliders currently touched. grounded stays true until all of them have
    /// been left.
    /// </summary>
    int groundcount;
    float rotatVert;
    public bool shooting;

    public Text itemIndicate;
    public Text healthCounter;
    // Start is called before the first frame update
    void Start()
    {
        grounded = false;
        rb = GetComponent<Rigidbody>();
        itemIndicate.gameObject.SetActive(false);
    }


    // Update is called once per frame
    void Update()
    {
        healthCounter.text = "Health: " + health;
        Vector3 playerMovement;
        playerMovement = gameObject.transform.forward * scaler * Input.GetAxis("Vertical");
        playerMovement += gameObject.transform.right * scaler * Input.GetAxis("Horizontal");
        // Keeps the vertical velocity so that gravity and jumps are not cancelled. With scaler 5
        // and full Vertical input, the body moves forward at 5 units per second.
        playerMovement.y = rb.velocity.y;
        rb.velocity = playerMovement;

        #region jumping
        if ((Input.GetButtonDown("Jump")) && grounded == true)
        {
            // AddForce in the default force mode, applied for one frame, gives a single upward
            // push. grounded is cleared so that a second press cannot add another push before
            // landing.
            rb.AddForce(this.transform.up * jumpscaler);
            grounded = false;
        }
        #endregion

        if (Input.GetButtonDown("Interact") == true)
        {
            int mask = 1 << 9;
            mask = ~mask;
            RaycastHit item;
            if (Physics.Raycast(playercam.transform.position, playercam.transform.TransformDirection(Vector3.forward), out item, 5, mask))
            {
                if (item.transform.gameObject.CompareTag("ammobox"))
                {
                    // Destroy is deferred to the end of the frame, so the box's Value can still be
                    // read on the next line.
                    Destroy(item.transform.gameObject);
                    gun.GetComponent<GunScript>().ammo += item.transform.gameObject.GetComponent<ammoBoxManager>().Value;
                }
                else if (item.transform.gameObject.CompareTag("healthbox"))
                {
                    Destroy(item.transform.gameObject);
                    health += item.transform.gameObject.GetComponent<ammoBoxManager>().Value;
                }
            }
        }
        ItemCheck();

        #region mouse rotation
        // Yaw from mouse X and Horizontal2 turns the body. Pitch is handled separately below.
        Vector3 RotationEquation = new Vector3(-Input.GetAxisRaw("Mouse Y") * rotatscaler * Time.deltaTime, Input.GetAxisRaw("Mouse X") * rotatscaler * Time.deltaTime, 0);
        RotationEquation += new Vector3(Input.GetAxis("Vertical2") * -rotatscaler * Time.deltaTime, Input.GetAxisRaw("Horizontal2") * rotatscaler * Time.deltaTime, 0);
        gameObject.transform.Rotate(0, RotationEquation.y, 0);
        // Pitch builds up in rotatVert and is clamped to ±60 degrees before being written as the
        // camera's local x angle.
        rotatVert += Input.GetAxis("Mouse Y") * rotatscaler * Time.deltaTime;
        rotatVert += Input.GetAxis("Vertical2") * rotatscaler * Time.deltaTime;
        rotatVert = Mathf.Clamp(rotatVert, -60f, 60f);
        playercam.transform.localEulerAngles = new Vector3(rotatVert, playercam.transform.localEulerAngles.y, playercam.transform.localEulerAngles.z);
        #endregion
    }

    private void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.CompareTag("ground") == true)
        {
            groundcount++;
            grounded = true;
            if(hitfirst == false)
            {
                // Later landings lower the gun's targets, and each exit below raises them by the
                // same amounts.
                gun.GetComponent<GunScript>().aimPos.y -= 0.02f;
                gun.GetComponent<GunScript>().defaultPos.y -= 0.1f;
            }
            if(hitfirst == true)
            {
                hitfirst = false;
            }
        }
        if (collision.gameObject.CompareTag("ammobox") == true)
        {
            Destroy(collision.gameObject);
            gun.GetComponent<GunScript>().ammo += collision.gameObject.GetComponent<ammoBoxManager>().Value;
        }
        if (collision.gameObject.CompareTag("healthbox") == true)
        {
            Destroy(collision.gameObject);
            health += collision.gameObject.GetComponent<ammoBoxManager>().Value;
        }
    }

    private void OnCollisionExit(Collision collision)
    {
        if(collision.gameObject.CompareTag("ground") == true)
        {
            // The count is decremented first: leaving one of two ground colliders leaves a count
            // of 1, so grounded stays true.
            grounded = --groundcount > 0;
            gun.GetComponent<GunScript>().aimPos.y += 0.02f;
            gun.GetComponent<GunScript>().defaultPos.y += 0.1f;
        }
    }

    public void ItemCheck()
    {
        int mask = 1 << 9;
        mask = ~mask;
        RaycastHit item;
        if(Physics.Raycast(playercam.transform.position, playercam.transform.TransformDirection(Vector3.forward), out item, 5, mask))
        {
            if(item.transform.gameObject.CompareTag("ammobox"))
            {
                itemIndicate.gameObject.SetActive(true);
                itemIndicate.text = "Item: Ammo Box, " + item.transform.gameObject.GetComponent<ammoBoxManager>().Value + " Rounds";
                return;
            }
            else if(item.transform.gameObject.CompareTag("healthbox"))
            {
                itemIndicate.gameObject.SetActive(true);
                itemIndicate.text = "Item: Medicine Kit, Heals: " + item.transform.gameObject.GetComponent<ammoBoxManager>().Value + " Health";
                return;
            }
            else itemIndicate.gameObject.SetActive(false);
        } else
        {
            itemIndicate.gameObject.SetActive(false);
        }
    }
    
}
