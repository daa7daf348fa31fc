/*
 * Tracks a turret core's health, lowered by collisions and by the nadesplashdamage and nadedamage
 * flags, which Update applies once and then clears. Lower health turns on the Electricity
 * particles. At zero or below, a Death_Flash copy tagged "Death" is spawned and the turret root
 * chosen in Start is destroyed.
 */
using UnityEngine;

public class Turret_Core : MonoBehaviour {

	public float Health = 150f;
	public GameObject Death_Flash;
	public ParticleSystem Electricity;
	public bool nadesplashdamage;
	public bool nadedamage;
	public Component[] shields;
	 GameObject Turret_Parent;


	// Use this for initialization
	void Start () {
		// A "Turtle" core sits three levels under its root and a "Hornet" core two; any other tag
		// leaves Turret_Parent null.
		if (transform.tag == "Turtle") {
				Turret_Parent = transform.parent.parent.parent.gameObject;
		}
		if (transform.tag == "Hornet") {
				Turret_Parent = transform.parent.parent.gameObject;
		}
		Electricity.enableEmission = false;
	}
	
	// Update is called once per frame
	void Update () {

				
		if (nadesplashdamage) {
			// Splash costs 25 from every shield under the core's grandparent and 100 from the core
			// itself.
			shields = transform.parent.parent.GetComponentsInChildren<Turret_Shield>();
			foreach (Turret_Shield shield in shields)
			{
				shield.Health -= 25f;
			}
			Health -= 100f;
			nadesplashdamage = false;

		}

		if (nadedamage) {
			Health -= 150f;
			// A direct grenade hit damages only the first shield found, if one is left.
			Turret_Shield shield = transform.parent.parent.GetComponentInChildren<Turret_Shield>();
			if (shield != null)
				shield.Health -= 25f;
			nadedamage = false;
		}

		if (Health < 125f) {
			Electricity.enableEmission = true;
			Electricity.emissionRate = 1f;
			if (Health < 100f) {
					Electricity.emissionRate = 2f; 
				if (Health < 100f) {
					Electricity.emissionRate = 4f;
				}
			}
		}
				if (Health <= 0f) {
			GameObject newDeath_Flash = Instantiate(Death_Flash, transform.position, transform.rotation) as GameObject;
			newDeath_Flash.tag = "Death";
			
			

			Destroy (Turret_Parent);
		}
	}

	void OnCollisionEnter(Collision collision) {
		// Bullet damage depends on the clone name: 50, 25, 30 or 20, and other bullet names do
		// nothing. A "Nade" named "BOOM" costs 150, and an object with any other tag named
		// "Splash" costs 75.
		if(collision.gameObject.tag == "Bullet") {
						if (collision.gameObject.name == "Bullet(Clone)") {
								Health -= 50;
			 		} else if (collision.gameObject.name == "Smallbullet(Clone)") {
								Health -= 25;
						} else if (collision.gameObject.name == "EnforcerBullet(Clone)") {
							Health -= 30;
						} else if (collision.gameObject.name == "Slugs(Clone)") {
							Health -= 20;
						} 
						} else if (collision.gameObject.tag == "Nade") {
						if (collision.gameObject.name == "BOOM") {
									
								Health -= 150;

						} 
						} else if (collision.gameObject.name == "Splash") {
								Health -= 75;
					}
		}

}
