/*
 * Gives a weak turret part 150 health, so one "Bullet"- or "Nade"-tagged collision empties it. The
 * next Update spawns a Death_Flash copy tagged "Death" and destroys the turret root, which Start
 * takes three parents up for a "Turtle" part and two for a "Hornet".
 */
using UnityEngine;

public class Turret_Weak : MonoBehaviour
{
		public float Health = 150f;
		private GameObject Turret_Parent;
		public GameObject Death_Flash;
	
		// Use this for initialization
		void Start ()
		{
				if (transform.tag == "Turtle") {
						Turret_Parent = transform.parent.parent.parent.gameObject;
				}
				if (transform.tag == "Hornet") {
						Turret_Parent = transform.parent.parent.gameObject;
				}

				
		}
	
		// Update is called once per frame
		void Update ()
		{
		

		
				
				if (Health <= 0f) {


						GameObject newDeath_Flash = Instantiate (Death_Flash, transform.position, transform.rotation) as GameObject;
						newDeath_Flash.tag = "Death";
				


						Destroy (Turret_Parent);
				}
		
		
		}

		void OnCollisionEnter(Collision collision) {
				if (collision.gameObject.tag == "Bullet") {
						Health -= 150f;
				} else if (collision.gameObject.tag == "Nade") {
						Health -= 150f;
				}
		}
}
