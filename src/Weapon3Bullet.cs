/*
 * Runs a grappling projectile that pulls the local player. Start finds the object named "MyPlayer"
 * and its controllers. When a "Hook"-tagged copy hits an enemy, map or turret surface, it freezes,
 * plays its sounds, stores the contact point and sets playercc.gravity to false. After that,
 * Update moves the player toward that point at moveSpeed. Touching the player, or running out of
 * time, calls Explode.
 */
using UnityEngine;

public class Weapon3Bullet : MonoBehaviour {
	
		
		public float Bullet_Lifetime = 0.5f;
		public float moveSpeed = 50.0f;
		private Vector3 Targetpoint;
		private Vector3 Target;
		private Vector3 offset;
		private GameObject Player;
		public Player_Controller playercc;
		private CharacterController _characterController;
		public bool playerContact;
		public AudioClip hookimpact;
		public AudioClip grapplereel;
		
		// Use this for initialization
		void Start () {
				_characterController = GameObject.Find("MyPlayer").GetComponent<CharacterController>() ;
				playercc = GameObject.Find ("MyPlayer").GetComponent<Player_Controller>();
				Player = GameObject.Find ("MyPlayer");
				
		}
		
		// Update is called once per frame
		void Update () {
				Bullet_Lifetime -= Time.deltaTime;
		if(playerContact) {
			MoveTowardsTarget(Targetpoint);
		}
		
		if(Bullet_Lifetime <= 0)
			Explode();
		
		
	}
	
	void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.tag == "Enemy" || collision.gameObject.tag == "Map" || collision.gameObject.tag == "Hornet" || collision.gameObject.tag == "Turtle")

		{
			// Every accepted hit freezes the projectile in place, even when it lacks the "Hook"
			// tag.
			GetComponent<Rigidbody>().isKinematic = true;
			if (gameObject.tag == "Hook"){
			ContactPoint contact = collision.contacts[0];
				GetComponent<AudioSource> ().PlayOneShot(hookimpact);
				GetComponent<AudioSource> ().PlayOneShot(grapplereel);

				Targetpoint = contact.point;
				// The pull then has up to 3 seconds; at moveSpeed 50 that is at most 150 units of
				// travel.
				Bullet_Lifetime = 3f;
				playerContact = true;
				playercc.gravity = false;
			}
						
		}
				
		else
		{
			
		}
	}

	void OnTriggerEnter(Collider trigger) {
		if(trigger.gameObject.tag == "Player")
		{
			// Touching the player stops the pull and leaves 0.1 seconds before Explode.
			Bullet_Lifetime = 0.1f;
			playerContact = false;
		}

	}
		
		void Explode() {
				// Gravity is restored before the hook is destroyed, so the player is not left
				// floating; only the "Hook"-tagged copy switched it off.
				if (gameObject.tag == "Hook")
					playercc.gravity = true;
				Destroy(this.gameObject);
		}
		
		private void MoveTowardsTarget(Vector3 Target)
	{
	Vector3 offset = Target - Player.transform.position;
	if(offset.magnitude > 0.01f)
	{
	offset = offset.normalized * moveSpeed;
	_characterController.Move(offset * Time.deltaTime);
	}
	}
		
}
