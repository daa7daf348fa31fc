/*
 * Drives a first-person networked player. Each frame it handles mouse look, walking, jumping and
 * gravity through a CharacterController, along with sprinting, double-tap dashes and wall jumps,
 * all paid for with stamina that regenerates after a pause. Held Tab and Escape show the stats and
 * quit panels. Damage arrives as an RPC, shows screen effects on the owner's client and can lead
 * to death, which reports the kill to PlayerBase over Photon and then destroys or respawns the
 * player.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;
using UnityStandardAssets.CinematicEffects;

[RequireComponent(typeof(CharacterController))]
public class Player_Controller : MonoBehaviour
{

    private Vector3 myLastPosition;
    public float vermovementSpeed = 15;
    public float hormovementSpeed = 15;
    public float mouseSensitivity = 5;
    public float jumpSpeed = 20;
    /// <summary>
    /// Accumulated camera pitch in degrees, kept within plus or minus updownLimitrage.
    /// </summary>
    private float rotationUD = 0;
    public float updownLimitrage = 80;
    public float gravityvel = 0;
    public float gravitySpeed = 3;
    public bool gravity = true;
    public bool jump = false;
    public float jumpCount = 0;
    public float clickCountv = 0;
    public float clickCounth = 0;
    public float clickTimer = 0;
    private float backDash = 0;
    private float sideDash = 0;
    public bool dash = false;
    public float dashTimer = 0.15f;
    public float smooth = 1f;
    public float Stamina = 100;
    public float Health = 100;
    public float points = 1;

    private UnityEngine.UI.Slider StaminaSlider;
    private UnityEngine.UI.Slider HealthSlider;
    public RectTransform StatsPanel;
    public bool dashCooldown = false;
    public float cooldown = 0.0f;
    public bool healthLow = false;
    public float healthlowTimer = 0;
    public bool staminaregendbufferbool = false;
    public float staminaregenBuffer = 0.0f;

    public AudioClip jump_sound;
    public AudioClip points_sound;
    public AudioClip land_sound;
    public AudioClip dash_sound;
    public AudioClip walljump_sound;
    public AudioClip Run;
    public AudioClip damageSound;
    public AudioClip healthLowSound;

    public GameObject MyPlayer;
    public Text playerNameTag;
    public string killingPlayer;
    public bool kConfirmed;
    public GlitchEffect damageGlitch;
    public float damageMarkerTimer = 0.0f;
    public bool damageMarkerTimerbool;
    public VignetteAndChromaticAberration Vignette;
    public bool damageN;


    void Start()
    {
        StaminaSlider = StatsPanel.Find("StaminaSlider").GetComponent<UnityEngine.UI.Slider>();
        HealthSlider = StatsPanel.Find("HealthSlider").GetComponent<UnityEngine.UI.Slider>();

        this.transform.FindChild("StatsPanel/Tab").gameObject.SetActive(false);
        this.transform.FindChild("StatsPanel/Quit").gameObject.SetActive(false);

        Screen.lockCursor = true;

        // Footstep checks run every 0.5 seconds, independent of frame rate.
        InvokeRepeating("PlaySound", 0, 0.5f);

        kConfirmed = false;
        Vignette = transform.FindChild("UICAM").GetComponent<VignetteAndChromaticAberration>();
    }

    void Update()
    {
        // The cursor stays free while the quit menu is open, so it can be clicked.
        Screen.lockCursor = !this.transform.FindChild("StatsPanel/Quit").gameObject.activeSelf;

        StaminaSlider.value = Stamina;
        HealthSlider.value = Health;

        CharacterController character = GetComponent<CharacterController>();

        // Axis values are halved before scaling, so the default sensitivity of 5 gives 2.5 degrees
        // per axis unit, and holding Fire2 gives 1.25.
        float rotLeftRight = Input.GetAxis("Mouse X") / 2 * mouseSensitivity;
        transform.Rotate(0, rotLeftRight, 0);
        rotationUD -= Input.GetAxis("Mouse Y") / 2 * mouseSensitivity;
        // The clamp stops the view from flipping over. With a limit of 80, pitch stays between -80
        // and 80 degrees.
        rotationUD = Mathf.Clamp(rotationUD, -updownLimitrage, updownLimitrage);
        // Only the cameras pitch, so the body keeps a yaw-only rotation and the vertical movement
        // component below stays vertical.
        transform.FindChild("MainCam").localRotation = Quaternion.Euler(rotationUD, 0, 0);
        transform.FindChild("FPSCam").localRotation = Quaternion.Euler(rotationUD, 0, 0);
        transform.FindChild("ScopedCam").localRotation = Quaternion.Euler(rotationUD, 0, 0);

        if (damageMarkerTimerbool)
        {
            damageMarkerTimer -= Time.deltaTime;
            // damageN is set only on the owning client, so other clients never clear the effect
            // here.
            if(damageMarkerTimer <= 0.0f && damageN)
            {
                transform.FindChild("UICAM").GetComponent<GlitchEffect>().enabled = false;
                Vignette.intensity = 0.5f;
                damageMarkerTimer = 0;
                damageMarkerTimerbool = false;
                damageN = false;
            }
        }

        if(healthLow)
        {
            healthlowTimer -= Time.deltaTime;

            if(healthlowTimer <= 0)
            {
                GetComponent<AudioSource>().PlayOneShot(healthLowSound);
                // Adding rather than resetting keeps the warning sound on a one-second beat.
                healthlowTimer += 1;
            }
        }

        if (Input.GetKeyDown(KeyCode.Tab))
        {
            // The panel is visible only while Tab is held.
            this.transform.FindChild("StatsPanel/Tab").gameObject.SetActive(true);
        }
        if (Input.GetKeyUp(KeyCode.Tab))
        {
            this.transform.FindChild("StatsPanel/Tab").gameObject.SetActive(false);
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            this.transform.FindChild("StatsPanel/Quit").gameObject.SetActive(true);
            // While Escape is held, movement and camera scripts are disabled and the cursor is
            // freed.
            blockall();
            Vignette.intensity = 4;
            Screen.lockCursor = false;
        }
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            this.transform.FindChild("StatsPanel/Quit").gameObject.SetActive(false);
            blockalloff();
            Vignette.intensity = 0.5f;
            Screen.lockCursor = true;
        }

        // Must run before the grounded block below clears jump, or the landing sound would never
        // play.
        if (character.isGrounded == true && jump == true)
        {
            vermovementSpeed = 15;
            GetComponent<AudioSource>().PlayOneShot(land_sound);

        }
        if (character.isGrounded == true)
        {
            // Zeroing happens before gravity is added, so a grounded frame still carries one frame
            // of downward velocity.
            gravityvel = 0;
            jump = false;
            jumpCount = 0;
        }

        if (gravity)
        {
            // With a gravity of -9.81 and gravitySpeed 3, fall speed grows by about 29.4 units per
            // second.
            gravityvel += Physics.gravity.y * gravitySpeed * Time.deltaTime * smooth;
        }
        if (character.isGrounded == true && vermovementSpeed < 15)
        {
            vermovementSpeed = 15;

        }

        if (Input.GetButtonDown("Fire2"))
        {
            mouseSensitivity = 2.5f;
        }
        if (Input.GetButtonUp("Fire2"))
        {
            mouseSensitivity = 5;
        }

        float forwardSpeed = Input.GetAxis("Vertical") * vermovementSpeed;
        float sideSpeed = Input.GetAxis("Horizontal") * hormovementSpeed;
        if (character.isGrounded == true && Input.GetButtonDown("Jump"))
        {
            jump = true;
            GetComponent<AudioSource>().PlayOneShot(jump_sound);
            gravityvel = jumpSpeed;
        }

        Vector3 speed = new Vector3(sideSpeed, gravityvel, forwardSpeed);
        // Turns the local input vector into world space using the body's yaw.
        speed = transform.rotation * speed;
        character.Move(speed * Time.deltaTime);

        // A wall jump needs contact on the sides only, not combined with ground contact, as
        // reported by this frame's Move. It allows one per airborne spell, requires 10 stamina and
        // costs 5.
        if (Input.GetButtonDown("Jump") && character.collisionFlags == CollisionFlags.Sides && jumpCount < 1 && Stamina >= 10)
        {
            GetComponent<AudioSource>().PlayOneShot(walljump_sound);
            Stamina -= 5;
            staminaregendbufferbool = false;
            gravityvel = jumpSpeed;
            jumpCount++;
        }

        // Losing all contact re-arms the wall jump.
        if (character.collisionFlags == CollisionFlags.None)
        {
            jumpCount = 0;
        }

        if (cooldown > 0 && dashCooldown)
        {
            cooldown -= 1 * Time.deltaTime;
        }

        if (cooldown < 0)
        {
            // The dash lock clears once the 0.2 second cooldown has run past zero.
            dashCooldown = false;
        }

        // Each press restarts a 0.2 second window. A second press inside it brings the count to 2
        // in the same frame, which the check below reads as a double tap.
        if (Input.GetButtonDown("Vertical"))
        {
            clickCountv += 1;
            clickTimer = 0.2f;
        }

        // A sprint drains 10 stamina per second. Because sprint sets the speed to exactly 25, this
        // equality detects it.
        if (vermovementSpeed == 25 && dashCooldown == false)
        {
            Stamina -= 10 * Time.deltaTime;
            staminaregendbufferbool = false;
        }

        if (Stamina < 0)
        {
            vermovementSpeed = 15;
        }

        // A forward double tap or the Run button starts a sprint. A backward one starts a back
        // dash if the cooldown is clear and more than 10 stamina remains.
        if ((Input.GetButtonDown("Vertical") && clickTimer > 0 && clickCountv == 2 || Input.GetButtonDown("Run")))
        {

            if (Input.GetAxisRaw("Vertical") > 0 && Stamina > 0)
            {
                vermovementSpeed = 25;
                // Sideways speed drops to 7 while sprinting.
                hormovementSpeed = 7;
                clickCountv = 0;
                clickTimer = 0;
            }
            
           if (Input.GetAxisRaw("Vertical") < 0 && dashCooldown == false && Stamina > 10)
            {
                dash = true;
                GetComponent<AudioSource>().PlayOneShot(dash_sound);
                backDash = -25;
                clickCountv = 0;
                clickTimer = 0;
                // Every stamina spend clears the regen flag, which restarts the regeneration
                // delay.
                Stamina -= 10;
                staminaregendbufferbool = false;
            }
        }

        // Releasing either button restores both walking speeds to 15.
        if (Input.GetButtonUp("Vertical") || Input.GetButtonUp("Run"))
        {
            vermovementSpeed = 15;
            hormovementSpeed = 15;
        }

        if (Input.GetButtonDown("Horizontal"))
        {
            clickCounth += 1;
            clickTimer = 0.2f;
        }

        // A sideways double tap or Run starts a dash to the right or left under the same cooldown
        // and stamina rules as the back dash.
        if ((Input.GetButtonDown("Horizontal") && clickTimer > 0 && clickCounth == 2 || Input.GetButtonDown("Run")))
        {
            
            if (Input.GetAxisRaw("Horizontal") > 0 && dashCooldown == false && Stamina > 10)
            {
                dash = true;
                GetComponent<AudioSource>().PlayOneShot(dash_sound);
                sideDash = 25;
                clickCounth = 0;
                clickTimer = 0;
                Stamina -= 10;
                staminaregendbufferbool = false;
            }
             if (Input.GetAxisRaw("Horizontal") < 0 && dashCooldown == false && Stamina > 10)
            {
                dash = true;
                GetComponent<AudioSource>().PlayOneShot(dash_sound);
                sideDash = -25;
                clickCounth = 0;
                clickTimer = 0;
                Stamina -= 10;
                staminaregendbufferbool = false;
            }
        }

        if (dash)
        {
            // The dash is applied as a second Move on top of normal motion. At 25 units per second
            // for 0.15 seconds, it covers about 3.75 units.
            Vector3 dashSpeed = new Vector3(sideDash, 0, backDash);
            dashSpeed = transform.rotation * dashSpeed;
            character.Move(dashSpeed * Time.deltaTime);
            dashTimer -= 1 * Time.deltaTime;

        }
        // When a dash ends, its timer and velocities are reset and a 0.2 second cooldown begins.
        if (dashTimer < 0)
        {
            dashTimer = 0.15f;
            sideDash = 0;
            backDash = 0;
            dash = false;
            cooldown = 0.2f;
            dashCooldown = true;
        }

        // The buffer measures how long stamina has gone unspent, and any spend resets it to zero.
        if (staminaregendbufferbool)
        {
            staminaregenBuffer += Time.deltaTime;
        }
        else
        {
            staminaregenBuffer = 0;
        }

        // Regeneration happens only when the player is neither dashing nor sprinting. It starts
        // after 0.8 seconds without spending and adds 10 per second, stopping once stamina exceeds
        // 100.
        if (!dash && vermovementSpeed < 25)
        {
            if (Stamina > 100)
            {
                staminaregendbufferbool = false;
            }

            else
            {
                staminaregendbufferbool = true;
                if (staminaregenBuffer > 0.8)
                {
                    Stamina += 10 * Time.deltaTime;
                }
                
            }

        }

        if (clickTimer > 0f)
        {
            clickTimer -= 1 * Time.deltaTime;
        }
        // When the double-tap window expires, both tap counts are cleared.
        if (clickTimer < 0)
        {
            clickCountv = 0;
            clickCounth = 0;
        }
    }

    /// <summary>
    /// Acts on the object named MyPlayer rather than on this instance. Setting dashCooldown also
    /// blocks dashing while the quit panel is open.
    /// </summary>
    void blockall()
    {
        GameObject.Find("MyPlayer").GetComponent<CharacterController>().enabled = false;
        GameObject.Find("MyPlayer").GetComponent<CameraSwitch>().enabled = false;
        GameObject.Find("MyPlayer/MainCam/Cam3rd/Camera3rd").GetComponent<Dollycamera>().enabled = false;
        GameObject.Find("MyPlayer").GetComponent<Player_Controller>().dashCooldown = true;
    }

    void blockalloff()
    {
        GameObject.Find("MyPlayer").GetComponent<CharacterController>().enabled = true;
        GameObject.Find("MyPlayer").GetComponent<CameraSwitch>().enabled = true;
        GameObject.Find("MyPlayer/MainCam/Cam3rd/Camera3rd").GetComponent<Dollycamera>().enabled = true;
        GameObject.Find("MyPlayer").GetComponent<Player_Controller>().dashCooldown = false; 
    }

    [RPC]
    public void TakeDamage(float amt)
    {
        // As an RPC, this runs on every client that receives it, so each copy of the player tracks
        // the same health.
        Health -= amt;
        DamageMarker();
        // Repeated hits extend the effect by 0.15 seconds each.
        damageMarkerTimer += 0.15f;
        damageMarkerTimerbool = true;
        GetComponent<AudioSource>().PlayOneShot(damageSound);

        // At 25 health or less, the low-health sound starts one second later and then repeats
        // every second.
        if (Health <= 25)
        {
            healthLow = true;
            healthlowTimer += 1;
        }

        if (Health <= 0)
        {
            Die();

        }
    }

    public void DamageMarker()
    {
        // The screen effects show only on the client that owns this player.
        if (GetComponent<PhotonView>().isMine)
        {
            transform.FindChild("UICAM").GetComponent<GlitchEffect>().enabled = true;
            Vignette.intensity = 5;
            damageN = true;
        }

    }

    void OnCollisionEnter(Collision collision)
    {
        // Collisions matter here only after health has already reached zero.
        if (Health <= 0)
        {
            // kConfirmed ensures the kill is reported once, even if several bullets or grenades
            // hit the dead player.
            if (collision.gameObject.tag == "Bullet" && kConfirmed == false || collision.gameObject.tag == "Nade" && kConfirmed == false)
            {
                //Kill Currency
                PlayerBase playerBase = GameObject.Find("_SCRIPTS").GetComponent<PlayerBase>();
                MyPlayer = GameObject.Find("MyPlayer");
                playerNameTag = MyPlayer.transform.FindChild("NameCanvas/Panel/PlayerNameTag").GetComponent<Text>();
                // The killer's name is read from the name tag of the local MyPlayer object and
                // broadcast so that every client increments the same score.
                killingPlayer = playerNameTag.text;
                playerBase.GetComponent<PhotonView>().RPC("RegisterKill", PhotonTargets.All, killingPlayer);

                GetComponent<AudioSource>().PlayOneShot(points_sound);
                 
                kConfirmed = true;
            }
            // Death follows whatever the colliding object is.
            Die();

        }

    }

    void Die()
    {
        // An instantiation id of 0 marks an object that was not created through
        // PhotonNetwork.Instantiate, so it is destroyed only locally.
        if (GetComponent<PhotonView>().instantiationId == 0)
        {
            Destroy(gameObject);
        }
        else
        {
            // Only the owner may network-destroy the player. It sets a 2 second respawn timer on
            // NetworkManager and switches to the standby camera first.
            if (GetComponent<PhotonView>().isMine)
            {
                NetworkManager netMan = FindObjectOfType<NetworkManager>();
                netMan.respawnTimer = 2;
                netMan.standbyCamera.SetActive(true);
                netMan.chatCamera.SetActive(false);
                PhotonNetwork.Instantiate("Death_Flash", this.transform.position, this.transform.rotation, 0);

                PhotonNetwork.Destroy(gameObject);
            }
        }
    }
    void PlaySound()
    {
        CharacterController character = GetComponent<CharacterController>();
        // The footstep plays when movement input is held and the character is grounded.
        if (Input.GetButton("Vertical") && character.isGrounded || Input.GetButton("Horizontal") && character.isGrounded)
        {
            GetComponent<AudioSource>().PlayOneShot(Run);
        }

    }

}
