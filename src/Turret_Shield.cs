using UnityEngine;

public class Turret_Shield : MonoBehaviour {

	public float Health = 25f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// The shield is removed on the first frame its health reaches zero or below.
		if(Health <= 0) {
			Destroy (this.gameObject);
		}
	}

	void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.tag == "Bullet") {
						// Any bullet or grenade removes the whole default 25 health, so one hit
						// breaks a shield.
						Health -= 25;
				}
						else if (collision.gameObject.tag == "Nade") {
								Health -= 25;
				}
				
				}
}
