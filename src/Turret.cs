/*
 * Runs one turret. The Turret_Turtle part drives forward and turns around on a timer. While a
 * "Player"-tagged collider is inside this object's trigger, Turret_body faces the object named
 * "MyPlayer" and a raycast decides whether to shoot. While shooting, a countdown spawns
 * projectiles with random spread at a fixed rate.
 */
using UnityEngine;

public class Turret : MonoBehaviour {

	public GameObject Player;
	public GameObject Turret_body;
	public GameObject Turret_Turtle;
	public float speed = 50;
	public float bullet_lifetime = 2.0f;
	public bool shoot;
	public bool detected;
	public float turret_Speed = 4.0f;
	public GameObject bullet_spawn_point;
	public AudioClip shoot_sound;
	public Rigidbody projectile;
	private RaycastHit hit;
	private float aimacc = 1.0f;
	public float fire_Rate = 2.0f;
	public float rotate_Timer = 15.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {


		// The player is looked up by name every frame; the turret only tracks the object named
		// "MyPlayer", and stops tracking while there is none.
		Player = GameObject.Find ("MyPlayer");
		if (Player == null) {
			detected = false;
			shoot = false;
		}
		
		Turret_Turtle.transform.Translate (Vector3.forward * turret_Speed * Time.deltaTime);
		rotate_Timer -= 2.0f * Time.deltaTime;


		// The timer falls by 2 per second, so from 15 it drops below 1 after 7 seconds; the part
		// then turns 180 degrees about y and the timer restarts.
		if (rotate_Timer < 1.0f) {
				Turret_Turtle.transform.Rotate(Time.deltaTime, 180.0f, 0.0f);
				rotate_Timer = 15.0f;
		}

		Vector3 fwd = bullet_spawn_point.transform.forward * 100;

		if (detected) {
						Turret_body.transform.LookAt (Player.transform);

				// The ray starts at this object but points along the spawn point's forward; if it
				// hits nothing, shoot keeps its last value.
				if (Physics.Raycast (transform.position, fwd, out hit)) {
						if (hit.collider.tag == "Player") {

								Debug.DrawRay (transform.position, fwd, Color.green);
								shoot = true;
						} else {
								Debug.DrawRay (transform.position, fwd, Color.red);
								shoot = false;
						}
				}
		}
				
		if (shoot) {
			fire_Rate -= 3 * Time.deltaTime;
		}

		// The countdown falls by 3 per second and resets to 3, so shots come about every 0.67
		// seconds; the first, counting down from 2, comes after about 0.33.
		if (shoot && fire_Rate < 1) {
			GetComponent<AudioSource> ().PlayOneShot(shoot_sound);
			Rigidbody instantiatedProjectile = Instantiate(projectile, bullet_spawn_point.transform.position, bullet_spawn_point.transform.rotation) as Rigidbody;
			instantiatedProjectile.velocity = bullet_spawn_point.transform.TransformDirection( new Vector3(Random.Range(-aimacc, aimacc), Random.Range(-aimacc, aimacc), speed) );

			fire_Rate = 3.0f;
		}

		
	}

	void OnTriggerEnter(Collider collision) {
		if (collision.gameObject.tag == "Player") {
			detected = true;
		}
	}

	void OnTriggerExit(Collider collision) {
				if (collision.gameObject.tag == "Player") {
						detected = false;
						shoot = false;
				}
		}

}
