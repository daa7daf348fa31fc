/*
 * Runs one player's weapon handling in a Photon multiplayer scene: each frame Update reads input
 * to pick one of seven weapons through four slots, where a "WepSwitch" button toggles between two
 * weapons in a slot. It then sends the matching Weaponeq RPC to all clients. Each Weaponeq method
 * sets exactly one equip flag, shows that weapon's models and ammo slider, and loads its stats
 * into the shared fields bullets, clipcap, hipspread, scopespread and speed. Firing goes through
 * the gunshoot RPC, which every client runs to spawn its own local projectiles. Per-weapon ammo
 * counters, reloadCooldown and fireRate decide when Update lets the next shot through.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shooting : Photon.MonoBehaviour
{

	/// <summary>
	/// Projectile prefabs spawned by gunshoot: projectile for weapon 1, Pistolbullet for 2, Hook
	/// for 3, JumpNade for 4, enforcerbullet for 5, breacherbullet (five per shot) for 6, Grenade
	/// for 7.
	/// </summary>
	public Rigidbody projectile;
	public Rigidbody Pistolbullet;
	public Rigidbody Hook;
	public Rigidbody JumpNade;
	public Rigidbody enforcerbullet;
	public Rigidbody breacherbullet;
	public Rigidbody Grenade;
	/// <summary>
	/// Clips are played with PlayOneShot on the AudioSource of this object, so overlapping shots
	/// and reloads do not cut each other off.
	/// </summary>
	public AudioClip shoot;
	public AudioClip silencedShoot;
	public AudioClip shotgunShoot;
	public AudioClip reload;
	public AudioClip shotgunreload;
	public AudioClip Pistolshoot;
	public AudioClip Pistolreload;
	public AudioClip grappleshoot;
	public AudioClip grapplereload;
	public AudioClip nadethrow;
	public AudioClip scopein;
	public AudioClip scopeout;
	/// <summary>
	/// Forward (local z) component of each projectile's launch velocity; every Weaponeq method
	/// overwrites it (1000, 500, 200, 50, 400, 600, 50 for weapons 1 to 7).
	/// </summary>
	public float speed = 1000;
	public float bullet_lifetime = 2;
	/// <summary>
	/// Update copies hipspread or scopespread into aimacc every frame, and gunshoot draws each
	/// sideways velocity component from [-aimacc, aimacc]; e.g. aimacc 8 with speed 1000 gives at
	/// most 8 units sideways per axis, about half a degree.
	/// </summary>
	public float hipspread = 8;
	public float scopespread = 0.5f;
	public bool autoreload = false;
	public float aimacc = 8;
	/// <summary>
	/// Set as a pair by the Fire2 press and release, so after any Fire2 event exactly one of the
	/// two is true.
	/// </summary>
	public bool scopeBool = false;
	public bool hipBool = true;
	/// <summary>
	/// Ammo of the equipped weapon; each Weaponeq copies it from that weapon's own counter, and
	/// shots, reloads and the empty check all use it.
	/// </summary>
	public int bullets = 30;
	/// <summary>
	/// Amount a reload fills bullets and the equipped weapon's counter to; each Weaponeq sets it.
	/// </summary>
	public int clipcap = 30;
	public float time = 1;
	/// <summary>
	/// Canfire is cleared on an empty magazine and during a reload countdown; Canfirerate is
	/// cleared by each shot until fireRate runs out. Fire1 needs both true.
	/// </summary>
	public bool Canfire = true;
	public bool Canfirerate = true;
	/// <summary>
	/// True while no reload countdown is running; a manual reload needs it, and the countdown block
	/// sets it back to true.
	/// </summary>
	public bool reloadCD = true;
	/// <summary>
	/// Index of the chosen weapon inside slots 1 to 4, cycled from 1 up to size by the WepSwitch
	/// button.
	/// </summary>
	public float Wepswitch1 = 1;
	public float Wepswitch2 = 1;
	public float Wepswitch3 = 1;
	public float Wepswitch4 = 1;
	/// <summary>
	/// After any Weaponeq call exactly one of weapon1equip to weapon7equip is true, so gunshoot and
	/// the reload block each run a single weapon's branch.
	/// </summary>
	public bool weapon1equip = true;
	/// <summary>
	/// Per-weapon ammo kept across switches; Update shows these on the sliders, and Weaponeq loads
	/// the equipped one into bullets.
	/// </summary>
	public int weapon1bullets = 30;
	public int weapon2bullets = 16;
	public int weapon3bullets = 2;
	public int weapon4bullets = 2;
	public int weapon5bullets = 7;
	public int weapon6bullets = 8;
	public int weapon7bullets = 2;
	/// <summary>
	/// Slot 1 to 4 chosen with the scroll wheel or number keys; slot 1 holds weapons 1/6, slot 2
	/// holds 2/5, slot 3 holds 3, slot 4 holds 4/7.
	/// </summary>
	public float WeaponNumber = 1;
	public float WeaponSwitch = 1;
	/// <summary>
	/// Number of weapons in the active slot, used as the wrap limit for that slot's Wepswitch
	/// counter.
	/// </summary>
	public float size = 1;
	/// <summary>
	/// CameraSwitch found on the root object in Start; its POVswitch flag decides whether scoping
	/// hides the crosshair.
	/// </summary>
	public CameraSwitch POV;
	public Camera mainCam;
	/// <summary>
	/// Raycast result used to turn this transform toward the aimed point before a shot.
	/// </summary>
	private RaycastHit hit;
	private Vector3 lookPos;

	/// <summary>
	/// Seconds left before the next shot; gunshoot sets it per weapon and Update counts it down
	/// while Canfirerate is false.
	/// </summary>
	public float fireRate;
	/// <summary>
	/// Seconds left in a reload; Update counts it down and blocks firing meanwhile, and the shotgun
	/// reloads one shell each time it reaches zero.
	/// </summary>
	public float reloadCooldown;
	/// <summary>
	/// Slider references, looked up by child name under StatsPanel in Start.
	/// </summary>
	private Slider ammo1Slider_bar1;
	private Slider ammo1Slider_bar2;
	private Slider ammo2Slider;
	private Slider ammo3Slider;
	private Slider ammo4Slider;
	private Slider ammo5Slider;
	private Slider ammo6Slider;
	private Slider ammo7Slider;
	/// <summary>
	/// Parent of the ammo sliders and the "Crosshairs" object, all found by name, so renaming those
	/// children breaks the lookups.
	/// </summary>
	public RectTransform StatsPanel;
	public Canvas crossHair;

	/// <summary>
	/// Weapon models whose MeshRenderers each Weaponeq switches on or off; the equipped weapon's
	/// models are the ones left on.
	/// </summary>
	public GameObject Gun;
	public GameObject Combat_Sniper;
	public bool weapon2equip;
	public GameObject Digital_Pistol;
	public GameObject Pistol;
	public bool weapon3equip;
	public GameObject Grapple_Hook;
	public bool weapon4equip;
	public GameObject Jump_Nade;
	public bool weapon5equip;
	public GameObject Enforcer;
	public GameObject enforcerFPS;
	public bool weapon6equip;
	public GameObject Breacher;
	public bool weapon7equip;
	public GameObject Nade;
	/// <summary>
	/// Fallback look target for a shot when the camera ray hits nothing.
	/// </summary>
	public GameObject Aim;

	/// <summary>
	/// Caches the sliders, sets up weapon 1's models and HUD locally, then broadcasts Weaponeq1 so
	/// every client starts with weapon 1 and its stats loaded.
	/// </summary>
	void Start ()
	{
		ammo1Slider_bar1 = StatsPanel.Find ("Ammo1Slider_Bar1").GetComponent<Slider> ();
		ammo1Slider_bar2 = StatsPanel.Find ("Ammo1Slider_Bar2").GetComponent<Slider> ();
		ammo2Slider = StatsPanel.Find ("Ammo2Slider").GetComponent<Slider> ();
		ammo3Slider = StatsPanel.Find ("Ammo3Slider").GetComponent<Slider> ();
		ammo4Slider = StatsPanel.Find ("Ammo4Slider").GetComponent<Slider> ();
		ammo5Slider = StatsPanel.Find ("Ammo5Slider").GetComponent<Slider> ();
		ammo6Slider = StatsPanel.Find ("Ammo6Slider").GetComponent<Slider> ();
		ammo7Slider = StatsPanel.Find ("Ammo7Slider").GetComponent<Slider> ();
		
		// The parent's renderers are switched on before the per-weapon loops, so any of those
		// models that sit under the parent are switched off again by the loops below.
		MeshRenderer[] theChildren = base.transform.parent.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in theChildren) {
			child.enabled = true;
		}

		MeshRenderer[] WeaponPickup = Gun.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup) {
			child.enabled = true;
		}

		MeshRenderer[] WeaponPickup2 = Digital_Pistol.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup2) {
			child.enabled = false;
		}

		MeshRenderer[] WeaponPickup3 = Pistol.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup3) {
			child.enabled = false;
		}

		// Only the grapple hook's own renderer is toggled, not its children, in every method that
		// touches it.
		Grapple_Hook.gameObject.GetComponent<MeshRenderer> ().enabled = false;

		MeshRenderer[] WeaponPickup5 = Jump_Nade.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup5) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup6 = Enforcer.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup6) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup7 = enforcerFPS.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup7) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup8 = Breacher.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup8) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup10 = Nade.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup10) {
			child.enabled = false;
		}

		// Slot 1 and slot 3 defaults are visible; the Weaponeq methods manage the sliders in two
		// groups (1/2/5/6 and 3/4/7) that never touch each other.
		StatsPanel.Find ("Ammo1Slider_Bar1").gameObject.SetActive (true);
		StatsPanel.Find ("Ammo1Slider_Bar2").gameObject.SetActive (true);
		StatsPanel.Find ("Ammo2Slider").gameObject.SetActive (false);
		StatsPanel.Find ("Ammo3Slider").gameObject.SetActive (true);
		StatsPanel.Find ("Ammo4Slider").gameObject.SetActive (false);
		StatsPanel.Find ("Ammo5Slider").gameObject.SetActive (false);
		StatsPanel.Find ("Ammo6Slider").gameObject.SetActive (false);
		StatsPanel.Find ("Ammo7Slider").gameObject.SetActive (false);

		// Runs on this client as well, so bullets, clipcap, spread and speed are loaded here
		// before the first Update.
		photonView.RPC ("Weaponeq1", PhotonTargets.All);

		POV = transform.root.GetComponent<CameraSwitch> ();
		WeaponSwitch = 1;
		size = 2;	
	}

	/// <summary>
	/// Every frame: refresh the sliders, choose slot and weapon, send that weapon's equip RPC,
	/// handle reload, scope and both countdowns, then fire. The equip RPC is sent on every frame
	/// while a slot is active, not only when it changes, so the Weaponeq methods reapply models and
	/// stats continuously and reload bullets from the per-weapon counter each time.
	/// </summary>
	[RPC]
	void Update ()
	{
		// Update ammo sliders
		ammo1Slider_bar1.value = weapon1bullets;
		ammo1Slider_bar2.value = weapon1bullets;
		ammo2Slider.value = weapon2bullets;
		ammo3Slider.value = weapon3bullets;
		ammo4Slider.value = weapon4bullets;
		ammo5Slider.value = weapon5bullets;
		ammo6Slider.value = weapon6bullets;
		ammo7Slider.value = weapon7bullets;

		// Weapon switch controls

		//Scroll wheel down
		if (Input.GetAxisRaw ("Mouse ScrollWheel") < 0) {
			// Wraps past the last slot: 4 becomes 5, which becomes 1.
			WeaponNumber = WeaponNumber + 1;
			if (WeaponNumber > 4) {
				WeaponNumber = 1;
			}
		}
		//Scroll wheel up
		if (Input.GetAxisRaw ("Mouse ScrollWheel") > 0) {
			// Wraps below the first slot: 1 becomes 0, which becomes 4.
			WeaponNumber = WeaponNumber - 1;
			if (WeaponNumber < 1) {
				WeaponNumber = 4;
			}
		}
		//Keybind '1'
		if (Input.GetKeyDown ("1")) {
			// The number keys are checked after the scroll wheel, so a key press in the same frame
			// overrides a scroll.
			WeaponNumber = 1;
		}
		//Keybind '2'
		if (Input.GetKeyDown ("2")) {
			WeaponNumber = 2;
		}
		//Keybind '3'
		if (Input.GetKeyDown ("3")) {
			WeaponNumber = 3;
		}
		//Keybind '4'
		if (Input.GetKeyDown ("4")) {
			WeaponNumber = 4;
		}

		// If weapon number is one then switch between the weapon 1 and weapon 6
		if (WeaponNumber == 1) {
			// Cycles Wepswitch1 between 1 and 2: from 2 it goes to 3, which exceeds size 2 and
			// returns to 1.
			if (Input.GetButtonDown ("WepSwitch")) {
				size = 2;
				Wepswitch1 = Wepswitch1 + 1;
				if (Wepswitch1 > size) {
					Wepswitch1 = 1;
				}
			}
			// Sent on every frame slot 1 is active, which keeps weapon 1 or 6 equipped on all
			// clients.
			if (Wepswitch1 == 1) {
				photonView.RPC ("Weaponeq1", PhotonTargets.All);
			}
			if (Wepswitch1 == 2) {
				photonView.RPC ("Weaponeq6", PhotonTargets.All);
			}
		}

		// If weapon number is two then switch between the weapon 2 and weapon 5
		if (WeaponNumber == 2) {
			if (Input.GetButtonDown ("WepSwitch")) {
				size = 2;
				Wepswitch2 = Wepswitch2 + 1;
				if (Wepswitch2 > size) {
					Wepswitch2 = 1;
				}
			}
			if (Wepswitch2 == 1) {
				photonView.RPC ("Weaponeq2", PhotonTargets.All);
			}
			if (Wepswitch2 == 2) {
				photonView.RPC ("Weaponeq5", PhotonTargets.All);
			}
		}

		// If weapon number is three then switch between the weapon 3
		if (WeaponNumber == 3) {
			// With size 1, Wepswitch3 returns to 1 on every press, so slot 3 only ever selects
			// weapon 3.
			if (Input.GetButtonDown ("WepSwitch")) {
				size = 1;
				Wepswitch3 = Wepswitch3 + 1;
				if (Wepswitch3 > size) {
					Wepswitch3 = 1;
				}
			}
			if (Wepswitch3 == 1) {
				photonView.RPC ("Weaponeq3", PhotonTargets.All);
			}
		}

		// If weapon number is four then switch between the weapon 4 and weapon 7
		if (WeaponNumber == 4) {
			if (Input.GetButtonDown ("WepSwitch")) {
				size = 2;
				Wepswitch4 = Wepswitch4 + 1;
				if (Wepswitch4 > size) {
					Wepswitch4 = 1;
				}
			}
			if (Wepswitch4 == 1) {
				photonView.RPC ("Weaponeq4", PhotonTargets.All);
				// Weaponeq4 has just switched the jump nade model on; with no nades left it is
				// hidden again here in the same frame.
				if (weapon4bullets == 0) {
					MeshRenderer[] WeaponPickup3 = Jump_Nade.transform.GetComponentsInChildren<MeshRenderer> ();
					foreach (MeshRenderer child in WeaponPickup3) {
						child.enabled = false;
					}
				}
			}
			if (Wepswitch4 == 2) {
				photonView.RPC ("Weaponeq7", PhotonTargets.All);
				// Same hiding for the grenade model when weapon7bullets is 0.
				if (weapon7bullets == 0) {
					MeshRenderer[] WeaponPickup3 = Nade.transform.GetComponentsInChildren<MeshRenderer> ();
					foreach (MeshRenderer child in WeaponPickup3) {
						child.enabled = false;
					}
				}
			}
		}


		// && binds tighter than ||, so this reads (Reload pressed and magazine not full and no
		// reload running) or autoreload; autoreload enters without a key press and ignores
		// reloadCD.
		if (Input.GetButtonDown ("Reload") && bullets < clipcap && reloadCD || autoreload) {
			// Fills both bullets and weapon1bullets to clipcap (30) and starts a 2 second
			// countdown that blocks firing; weapons 4 and 7 have no branch here, so in this class
			// their counters only go down.
			if (weapon1equip == true) {
				GetComponent<AudioSource> ().PlayOneShot (reload);
				bullets = clipcap;
				weapon1bullets = clipcap;
				Canfire = true;
				reloadCooldown = 2;
				reloadCD = false;
				autoreload = false;
			}

			// Pistol refill to 16 with a 1.5 second countdown.
			if (weapon2equip == true) {
				GetComponent<AudioSource> ().PlayOneShot (Pistolreload);
				bullets = clipcap;
				weapon2bullets = clipcap;
				Canfire = true;
				reloadCooldown = 1.5f;
				reloadCD = false;
				autoreload = false;
			}
			
			// Grapple refill to 2 with the longest countdown, 3.5 seconds.
			if (weapon3equip == true) {
				GetComponent<AudioSource> ().PlayOneShot (grapplereload);
				bullets = clipcap;
				weapon3bullets = clipcap;
				Canfire = true;
				reloadCooldown = 3.5f;
				reloadCD = false;
				autoreload = false;
			}

			// Weapon 5 refill to 7 with a 1 second countdown, using the same clip as weapon 1.
			if (weapon5equip == true) {
				GetComponent<AudioSource> ().PlayOneShot (reload);
				bullets = clipcap;
				weapon5bullets = clipcap;
				Canfire = true;
				reloadCooldown = 1;
				reloadCD = false;
				autoreload = false;
			}

			// Pressing Fire1 with at least one shell clears autoreload, but the shell branch below
			// sets it again if reloadCooldown is already 0; the interruption only sticks while a
			// shell's 0.8 second countdown is still running.
			if (Input.GetButtonDown ("Fire1") && weapon6bullets >= 1 && weapon6equip == true) {
				Canfire = true;
				autoreload = false;
			}

			// The shotgun loads one shell per pass and keeps autoreload on so this block re-enters
			// each frame; a new shell is added once the 0.8 second countdown has been clamped to
			// 0. Example: 5 shells become 6, 7, then 8, where autoreload stops.
			if (weapon6equip == true && reloadCooldown <= 0) {
				autoreload = true;
				GetComponent<AudioSource> ().PlayOneShot (shotgunreload);
				bullets = bullets + 1;
				weapon6bullets = weapon6bullets + 1;
				Canfire = true;
				reloadCooldown = 0.8f;
				reloadCD = false;
				if (weapon6bullets >= 8) {
					autoreload = false;
				}
			}
		}

		//Cant shoot while ammo = 0
		if (bullets < 1) {
			// The autoreload set below makes the reload block run on the next frame without a key
			// press, refilling the equipped weapon.
			Canfire = false;
			// Nades never reload, so an empty nade slot leaves autoreload as it is.
			if (weapon4equip == false && weapon7equip == false)
				autoreload = true;
		}

		//Scoping button
		if (Input.GetButtonDown ("Fire2")) {
			// The scope-in sound plays for every weapon; the crosshair is hidden only for weapons
			// 1, 2 and 5, and only when POV.POVswitch is false.
			scopeBool = true;
			hipBool = false;
			GetComponent<AudioSource> ().PlayOneShot (scopein);
			if ((weapon1equip == true && POV.POVswitch == false) || (weapon2equip == true && POV.POVswitch == false) || (weapon5equip == true && POV.POVswitch == false)) {
				StatsPanel.Find ("Crosshairs").gameObject.SetActive (false);
			}
		}
		// On release the crosshair comes back for weapons 1, 2 and 5 whatever the POV state is.
		if (Input.GetButtonUp ("Fire2")) {
			hipBool = true;
			scopeBool = false;
			GetComponent<AudioSource> ().PlayOneShot (scopeout);
			if (weapon1equip == true || weapon2equip == true || weapon5equip == true) {
				StatsPanel.Find ("Crosshairs").gameObject.SetActive (true);
			}
		}

		//Aimaccuracy
		if (hipBool == true) {
			// Runs every frame, so the aimacc that Weaponeq3 sets directly is replaced here by
			// hipspread or scopespread.
			aimacc = hipspread;
		}
		if (scopeBool == true) {
			aimacc = scopespread;
		}

		//Reload cooldown timer
		if (reloadCooldown > 0 && reloadCD == false) {
			// Counts down in seconds of frame time, clearing Canfire on each frame; placed after
			// the equip RPCs so Canfire ends the frame false even when a Weaponeq call set it
			// true.
			reloadCooldown -= 1 * Time.deltaTime;		
			Canfire = false;
		}
		// The countdown stops once it drops below zero: the value is clamped to 0, reloads are
		// allowed again and firing is re-enabled.
		if (reloadCooldown < 0) {
			reloadCooldown = 0;
			reloadCD = true;
			Canfire = true;
		}

		//Weapon firerate cooldown timer
		if (fireRate > 0 && !Canfirerate) {
			// For example, a pistol shot sets 0.1, so about 6 frames at 60 fps pass before the
			// next click can fire.
			fireRate -= 1 * Time.deltaTime;
		}
		
		// Clamping to 0 stops the countdown and re-enables Canfirerate.
		if (fireRate < 0) {
			fireRate = 0;
			Canfirerate = true;
		}

		//Left mouse button
		if (Input.GetButtonDown ("Fire1") && Canfire == true && Canfirerate == true) {
			// The ray starts at this object's position but follows the main camera's forward
			// direction; the gun turns toward what it hits, or toward Aim when nothing is hit.
			Vector3 rayDirection = Camera.main.transform.forward;
			if (Physics.Raycast (transform.position, rayDirection, out hit)) {
				lookPos = hit.point;
				transform.LookAt (lookPos);
			} else {
				transform.LookAt (Aim.transform);
			}

			// Sent to all clients; each one runs gunshoot on its own copy of this component and
			// draws its own random spread.
			photonView.RPC ("gunshoot", PhotonTargets.All);
		}

	}


	/// <summary>
	/// Runs on every client; the single branch for the equipped weapon spends one round from
	/// bullets and that weapon's counter, plays its sound, and spawns local projectiles with
	/// Instantiate. Only the owner's copies are tagged, so untagged copies on other clients carry
	/// the default tag. It ends by setting that weapon's fireRate delay and clearing Canfirerate.
	/// </summary>
	[RPC]
	void gunshoot ()
	{
		// Weapon 1
		if (weapon1equip == true) {
			bullets--;
			weapon1bullets--;
			GetComponent<AudioSource> ().PlayOneShot (shoot);
			Rigidbody shellInstance;
			shellInstance = Instantiate (projectile, transform.position, transform.rotation) as Rigidbody;
			if (photonView.isMine) {
				shellInstance.tag = "Bullet";
			}
			// The local vector (random x, random y, speed) is turned into world space by this
			// transform's rotation, which LookAt has just set.
			shellInstance.velocity = transform.TransformDirection (new Vector3 (Random.Range (-aimacc, aimacc), Random.Range (-aimacc, aimacc), speed));
			// Half a second before the rifle can fire again.
			fireRate = 0.5f;
			Canfirerate = false;
		}

		// Weapon 2
		if (weapon2equip == true) {
			bullets--;
			weapon2bullets--;
			GetComponent<AudioSource> ().PlayOneShot (Pistolshoot);
			Rigidbody shellInstance;
			shellInstance = Instantiate (Pistolbullet, transform.position, transform.rotation) as Rigidbody;
			if (photonView.isMine) {
				shellInstance.tag = "Bullet";
			}
			shellInstance.velocity = transform.TransformDirection (new Vector3 (Random.Range (-aimacc, aimacc), Random.Range (-aimacc, aimacc), speed));
			fireRate = 0.1f;
			Canfirerate = false;
		}

		// Weapon 3: Grapple hook
		if (weapon3equip == true) {
			bullets--;
			weapon3bullets--;
			GetComponent<AudioSource> ().PlayOneShot (grappleshoot);
			Rigidbody shellInstance;
			shellInstance = Instantiate (Hook, transform.position, transform.rotation) as Rigidbody;
			if (photonView.isMine) {
				shellInstance.tag = "Hook";
				// The hook's "Line" child gets the same tag on the owner's copy.
				shellInstance.transform.FindChild ("Line").tag = "Hook";
			}
			shellInstance.velocity = transform.TransformDirection (new Vector3 (Random.Range (-aimacc, aimacc), Random.Range (-aimacc, aimacc), speed));
			fireRate = 1f;
			Canfirerate = false;
		}
		
		// Weapon 4: Jump nade
		if (weapon4equip == true) {
			bullets--;
			weapon4bullets--;
			GetComponent<AudioSource> ().PlayOneShot (nadethrow);
			Rigidbody shellInstance;
			shellInstance = Instantiate (JumpNade, transform.position, transform.rotation) as Rigidbody;
			if (photonView.isMine) {
				shellInstance.tag = "Nade";
			}
			// Nades ignore aimacc and fly straight along the gun's forward axis at speed (50).
			shellInstance.velocity = transform.TransformDirection (new Vector3 (0, 0, speed));
			fireRate = 1f;
			Canfirerate = false;
		}
		
		// Weapon 5: Silenced Rifle
		if (weapon5equip == true) {
			bullets--;
			weapon5bullets--;
			GetComponent<AudioSource> ().PlayOneShot (silencedShoot);
			Rigidbody shellInstance;
			shellInstance = Instantiate (enforcerbullet, transform.position, transform.rotation) as Rigidbody;
			if (photonView.isMine) {
				shellInstance.tag = "Bullet";
			}
			shellInstance.velocity = transform.TransformDirection (new Vector3 (Random.Range (-aimacc, aimacc), Random.Range (-aimacc, aimacc), speed));
			fireRate = 0.1f;
			Canfirerate = false;
		}
		
		// Weapon 6: Shotgun
		if (weapon6equip == true) {
			bullets--;
			weapon6bullets--;
			GetComponent<AudioSource> ().PlayOneShot (shotgunShoot);
			Rigidbody shell1Instance;
			// Five pellets per shot, while the counters drop by only one shell.
			shell1Instance = Instantiate (breacherbullet, transform.position, transform.rotation) as Rigidbody;

			Rigidbody shell2Instance;
			shell2Instance = Instantiate (breacherbullet, transform.position, transform.rotation) as Rigidbody;

			Rigidbody shell3Instance;
			shell3Instance = Instantiate (breacherbullet, transform.position, transform.rotation) as Rigidbody;

			Rigidbody shell4Instance;
			shell4Instance = Instantiate (breacherbullet, transform.position, transform.rotation) as Rigidbody;

			Rigidbody shell5Instance;
			shell5Instance = Instantiate (breacherbullet, transform.position, transform.rotation) as Rigidbody;

			if (photonView.isMine) {
				shell1Instance.tag = "Bullet";
				shell2Instance.tag = "Bullet";
				shell3Instance.tag = "Bullet";
				shell4Instance.tag = "Bullet";
				shell5Instance.tag = "Bullet";
			}
			// Each pellet gets its own spread; with aimacc 20 and speed 600 each axis can deviate
			// up to about 1.9 degrees.
			shell1Instance.velocity = transform.TransformDirection (new Vector3 (Random.Range (-aimacc, aimacc), Random.Range (-aimacc, aimacc), speed));
			shell2Instance.velocity = transform.TransformDirection (new Vector3 (Random.Range (-aimacc, aimacc), Random.Range (-aimacc, aimacc), speed));
			shell3Instance.velocity = transform.TransformDirection (new Vector3 (Random.Range (-aimacc, aimacc), Random.Range (-aimacc, aimacc), speed));
			shell4Instance.velocity = transform.TransformDirection (new Vector3 (Random.Range (-aimacc, aimacc), Random.Range (-aimacc, aimacc), speed));
			shell5Instance.velocity = transform.TransformDirection (new Vector3 (Random.Range (-aimacc, aimacc), Random.Range (-aimacc, aimacc), speed));

			// 1.5 seconds between shotgun shots, the longest delay of all weapons.
			fireRate = 1.5f;
			Canfirerate = false;
		}


		// Weapon 7: Grenade
		if (weapon7equip == true) {
			bullets--;
			weapon7bullets--;
			GetComponent<AudioSource> ().PlayOneShot (nadethrow);
			Rigidbody shellInstance;
			shellInstance = Instantiate (Grenade, transform.position, transform.rotation) as Rigidbody;
			if (photonView.isMine) {
				shellInstance.tag = "Nade";
				// The grenade's "BOOM" and "Splash" children are tagged too on the owner's copy.
				shellInstance.transform.FindChild ("BOOM").tag = "Nade";
				shellInstance.transform.FindChild ("Splash").tag = "Nade";
			}
			shellInstance.velocity = transform.TransformDirection (new Vector3 (0, 0, speed));
			fireRate = 1f;
			Canfirerate = false;
		}
	}

	/// <summary>
	/// Equips weapon 1 on every client. It sets the exclusive flag, shows the parent's renderers
	/// and Gun while hiding the other models, and shows the slot 1 bars. Then it loads ammo and
	/// stats. Canfire is only ever set to true here, never cleared, so an empty weapon stays
	/// blocked by Update's empty check.
	/// </summary>
	[RPC]
	void Weaponeq1 ()
	{
		weapon1equip = true;
		weapon2equip = false;
		weapon3equip = false;
		weapon4equip = false;
		weapon5equip = false;
		weapon6equip = false;
		weapon7equip = false;

		// Switched on before the specific models are switched off, so those later loops decide the
		// final state of any model under the parent.
		MeshRenderer[] WeaponPickup = base.transform.parent.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup) {
			child.enabled = true;
		}

		MeshRenderer[] WeaponPickup2 = Gun.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup2) {
			child.enabled = true;
		}

		MeshRenderer[] WeaponPickup3 = Digital_Pistol.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup3) {
			child.enabled = false;
		}

		MeshRenderer[] WeaponPickup4 = Pistol.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup4) {
			child.enabled = false;
		}

		Grapple_Hook.gameObject.GetComponent<MeshRenderer> ().enabled = false;

		MeshRenderer[] WeaponPickup6 = Jump_Nade.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup6) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup7 = Enforcer.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup7) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup8 = enforcerFPS.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup8) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup9 = Breacher.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup9) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup11 = Nade.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup11) {
			child.enabled = false;
		}

		// Only the 1/2/5/6 slider group is touched; the slot 3/4 sliders keep whatever the last
		// 3/4/7 equip set.
		StatsPanel.Find ("Ammo1Slider_Bar1").gameObject.SetActive (true);
		StatsPanel.Find ("Ammo1Slider_Bar2").gameObject.SetActive (true);
		StatsPanel.Find ("Ammo2Slider").gameObject.SetActive (false);
		StatsPanel.Find ("Ammo5Slider").gameObject.SetActive (false);
		StatsPanel.Find ("Ammo6Slider").gameObject.SetActive (false);

		// Taking bullets from weapon1bullets restores the ammo left when the weapon was last put
		// away.
		bullets = weapon1bullets;
		clipcap = 30;
		hipspread = 8;
		scopespread = 0.5f;
		speed = 1000;
		if (weapon1bullets > 0) {
			Canfire = true;
		}
	}
	
	/// <summary>
	/// Equips weapon 2, showing both Digital_Pistol and Pistol and hiding the parent's renderers;
	/// it loads a 16-round clip with 10 hip and 3 scoped spread at speed 500.
	/// </summary>
	[RPC]
	void Weaponeq2 ()
	{
		weapon1equip = false;
		weapon2equip = true;
		weapon3equip = false;
		weapon4equip = false;
		weapon5equip = false;
		weapon6equip = false;
		weapon7equip = false;

		MeshRenderer[] WeaponPickup = base.transform.parent.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup) {
			child.enabled = false;
		}

		MeshRenderer[] WeaponPickup2 = Gun.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup2) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup3 = Digital_Pistol.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup3) {
			child.enabled = true;
		}
		MeshRenderer[] WeaponPickup4 = Pistol.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup4) {
			child.enabled = true;
		}

		Grapple_Hook.gameObject.GetComponent<MeshRenderer> ().enabled = false;

		MeshRenderer[] WeaponPickup6 = Jump_Nade.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup6) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup7 = Enforcer.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup7) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup8 = enforcerFPS.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup8) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup9 = Breacher.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup9) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup11 = Nade.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup11) {
			child.enabled = false;
		}

		StatsPanel.Find ("Ammo1Slider_Bar1").gameObject.SetActive (false);
		StatsPanel.Find ("Ammo1Slider_Bar2").gameObject.SetActive (false);
		StatsPanel.Find ("Ammo2Slider").gameObject.SetActive (true);
		StatsPanel.Find ("Ammo5Slider").gameObject.SetActive (false);
		StatsPanel.Find ("Ammo6Slider").gameObject.SetActive (false);

		// Loads the pistol's saved ammo; its shots wait 0.1 seconds in gunshoot.
		bullets = weapon2bullets;
		clipcap = 16;
		hipspread = 10;
		scopespread = 3f;
		speed = 500;
		if (weapon2bullets > 0) {
			Canfire = true;
		}
	}

	/// <summary>
	/// Equips weapon 3, the only weapon in slot 3, by enabling the grapple hook's own renderer, and
	/// shows the slot 3 slider from the 3/4/7 group.
	/// </summary>
	[RPC]
	void Weaponeq3 ()
	{
		weapon1equip = false;
		weapon2equip = false;
		weapon3equip = true;
		weapon4equip = false;
		weapon5equip = false;
		weapon6equip = false;
		weapon7equip = false;

		MeshRenderer[] WeaponPickup = base.transform.parent.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup) {
			child.enabled = false;
		}
		
		MeshRenderer[] WeaponPickup2 = Gun.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup2) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup3 = Digital_Pistol.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup3) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup4 = Pistol.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup4) {
			child.enabled = false;
		}

		Grapple_Hook.gameObject.GetComponent<MeshRenderer> ().enabled = true;
		MeshRenderer[] WeaponPickup6 = Jump_Nade.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup6) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup7 = Enforcer.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup7) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup8 = enforcerFPS.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup8) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup9 = Breacher.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup9) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup11 = Nade.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup11) {
			child.enabled = false;
		}

		StatsPanel.Find ("Ammo3Slider").gameObject.SetActive (true);
		StatsPanel.Find ("Ammo4Slider").gameObject.SetActive (false);
		StatsPanel.Find ("Ammo7Slider").gameObject.SetActive (false);

		// A 2-hook clip with 0.1 spread in both modes, so scoping makes no difference; hooks fly
		// at 200.
		bullets = weapon3bullets;
		clipcap = 2;
		aimacc = 0.1f;
		hipspread = 0.1f;
		scopespread = 0.1f;
		speed = 200;
		if (weapon3bullets > 0) {
			Canfire = true;
		}
	}
	
	/// <summary>
	/// Equips the jump nade (weapon 4) with a 2-nade capacity, no spread and speed 50; Update has
	/// no reload branch for it, so its count only falls as nades are thrown.
	/// </summary>
	[RPC]
	void Weaponeq4 ()
	{
		weapon1equip = false;
		weapon2equip = false;
		weapon3equip = false;
		weapon4equip = true;
		weapon5equip = false;
		weapon6equip = false;
		weapon7equip = false;

		MeshRenderer[] WeaponPickup = base.transform.parent.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup) {
			child.enabled = false;
		}

		MeshRenderer[] WeaponPickup2 = Gun.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup2) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup3 = Digital_Pistol.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup3) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup4 = Pistol.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup4) {
			child.enabled = false;
		}

		Grapple_Hook.gameObject.GetComponent<MeshRenderer> ().enabled = false;
		MeshRenderer[] WeaponPickup6 = Jump_Nade.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup6) {
			child.enabled = true;
		}
		MeshRenderer[] WeaponPickup7 = Enforcer.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup7) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup8 = enforcerFPS.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup8) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup9 = Breacher.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup9) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup11 = Nade.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup11) {
			child.enabled = false;
		}

		StatsPanel.Find ("Ammo3Slider").gameObject.SetActive (false);
		StatsPanel.Find ("Ammo4Slider").gameObject.SetActive (true);
		StatsPanel.Find ("Ammo7Slider").gameObject.SetActive (false);

		// bullets mirrors the remaining nades, so once none are left Update's empty check blocks
		// throwing.
		bullets = weapon4bullets;
		clipcap = 2;
		hipspread = 0;
		scopespread = 0;
		speed = 50;
		if (weapon4bullets > 0) {
			Canfire = true;
		}
	}
	
	/// <summary>
	/// Equips weapon 5, showing both the Enforcer and enforcerFPS models and only the Ammo5 slider.
	/// </summary>
	[RPC]
	void Weaponeq5 ()
	{
		weapon1equip = false;
		weapon2equip = false;
		weapon3equip = false;
		weapon4equip = false;
		weapon5equip = true;
		weapon6equip = false;
		weapon7equip = false;

		MeshRenderer[] WeaponPickup = base.transform.parent.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup) {
			child.enabled = false;
		}

		MeshRenderer[] WeaponPickup2 = Gun.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup2) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup3 = Digital_Pistol.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup3) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup4 = Pistol.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup4) {
			child.enabled = false;
		}

		Grapple_Hook.gameObject.GetComponent<MeshRenderer> ().enabled = false;
		MeshRenderer[] WeaponPickup6 = Jump_Nade.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup6) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup7 = Enforcer.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup7) {
			child.enabled = true;
		}
		MeshRenderer[] WeaponPickup8 = enforcerFPS.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup8) {
			child.enabled = true;
		}
		MeshRenderer[] WeaponPickup9 = Breacher.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup9) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup11 = Nade.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup11) {
			child.enabled = false;
		}
		
		StatsPanel.Find ("Ammo1Slider_Bar1").gameObject.SetActive (false);
		StatsPanel.Find ("Ammo1Slider_Bar2").gameObject.SetActive (false);
		StatsPanel.Find ("Ammo2Slider").gameObject.SetActive (false);
		StatsPanel.Find ("Ammo5Slider").gameObject.SetActive (true);
		StatsPanel.Find ("Ammo6Slider").gameObject.SetActive (false);
		
		// A 7-round clip with 3 hip and 1 scoped spread at speed 400; shots wait 0.1 seconds in
		// gunshoot.
		bullets = weapon5bullets;
		clipcap = 7;
		hipspread = 3f;
		scopespread = 1f;
		speed = 400;
		if (weapon5bullets > 0) {
			Canfire = true;
		}
	}
	
	/// <summary>
	/// Equips the shotgun (weapon 6) with the Breacher model and the Ammo6 slider.
	/// </summary>
	[RPC]
	void Weaponeq6 ()
	{
		weapon1equip = false;
		weapon2equip = false;
		weapon3equip = false;
		weapon4equip = false;
		weapon5equip = false;
		weapon6equip = true;
		weapon7equip = false;

		MeshRenderer[] WeaponPickup = base.transform.parent.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup) {
			child.enabled = false;
		}

		MeshRenderer[] WeaponPickup2 = Gun.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup2) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup3 = Digital_Pistol.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup3) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup4 = Pistol.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup4) {
			child.enabled = false;
		}

		Grapple_Hook.gameObject.GetComponent<MeshRenderer> ().enabled = false;
		MeshRenderer[] WeaponPickup6 = Jump_Nade.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup6) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup7 = Enforcer.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup7) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup8 = enforcerFPS.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup8) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup9 = Breacher.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup9) {
			child.enabled = true;
		}
		MeshRenderer[] WeaponPickup11 = Nade.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup11) {
			child.enabled = false;
		}

		StatsPanel.Find ("Ammo1Slider_Bar1").gameObject.SetActive (false);
		StatsPanel.Find ("Ammo1Slider_Bar2").gameObject.SetActive (false);
		StatsPanel.Find ("Ammo2Slider").gameObject.SetActive (false);
		StatsPanel.Find ("Ammo5Slider").gameObject.SetActive (false);
		StatsPanel.Find ("Ammo6Slider").gameObject.SetActive (true);

		// Hip and scoped spread are both 20, so scoping does not tighten the pellets; the 8-shell
		// capacity is where the shell-by-shell reload stops.
		bullets = weapon6bullets;
		clipcap = 8;
		hipspread = 20;
		scopespread = 20;
		speed = 600;
		if (weapon6bullets > 0) {
			Canfire = true;
		}
	}

	/// <summary>
	/// Equips the grenade (weapon 7) with the Nade model and the Ammo7 slider.
	/// </summary>
	[RPC]
	void Weaponeq7 ()
	{
		weapon1equip = false;
		weapon2equip = false;
		weapon3equip = false;
		weapon4equip = false;
		weapon5equip = false;
		weapon6equip = false;
		weapon7equip = true;

		MeshRenderer[] WeaponPickup = base.transform.parent.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup) {
			child.enabled = false;
		}

		MeshRenderer[] WeaponPickup2 = Gun.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup2) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup3 = Digital_Pistol.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup3) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup4 = Pistol.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup4) {
			child.enabled = false;
		}

		Grapple_Hook.gameObject.GetComponent<MeshRenderer> ().enabled = false;
		MeshRenderer[] WeaponPickup6 = Jump_Nade.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup6) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup7 = Enforcer.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup7) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup8 = enforcerFPS.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup8) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup9 = Breacher.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup9) {
			child.enabled = false;
		}
		MeshRenderer[] WeaponPickup11 = Nade.transform.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer child in WeaponPickup11) {
			child.enabled = true;
		}
		
		StatsPanel.Find ("Ammo3Slider").gameObject.SetActive (false);
		StatsPanel.Find ("Ammo4Slider").gameObject.SetActive (false);
		StatsPanel.Find ("Ammo7Slider").gameObject.SetActive (true);
		
		// Like the jump nade, it has a 2-grenade count that Update never refills, no spread and a
		// straight throw at speed 50.
		bullets = weapon7bullets;
		clipcap = 2;
		hipspread = 0;
		scopespread = 0;
		speed = 50;
		if (weapon7bullets > 0) {
			Canfire = true;
		}
	}

}
