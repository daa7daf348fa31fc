using UnityEngine;

/// <summary>
/// Drives the same projectile behaviour as the other weapon bullets, with 10 damage and a Photon
/// MonoBehaviour base. The lifetime countdown spawns one explosion copy shortly before expiry and
/// then destroys the bullet. An "Enemy" hit sends TakeDamage by RPC to all clients, and turret hits
/// only print "hit". Every accepted hit shows the "Explosion Hit" child, may spawn a tagged hit
/// copy, and ends the bullet.
/// </summary>
public class Weapon2Bullet : Photon.MonoBehaviour {

	public float Bullet_Lifetime = 1.5f;
	public float damage = 10.0f;
	private ParticleSystem explosionPrefab;
	private ParticleSystem hitPrefab;
	private bool BOOM = true;

	// Use this for initialization
	void Start () {
		hitPrefab = transform.FindChild ("Explosion Hit").GetComponent<ParticleSystem> ();
		explosionPrefab = GetComponentInChildren<ParticleSystem>();
		explosionPrefab.enableEmission = true;
	}
	
	// Update is called once per frame
	void Update () {
		// With a lifetime of 1.5, the explosion window is reached between about 1.3 and 1.4
		// seconds after spawning.
		Bullet_Lifetime -= Time.deltaTime;
		// Spawns one explosion copy once lifetime is between 0.1 and 0.2.
		if (Bullet_Lifetime > 0.1 && Bullet_Lifetime < 0.2 && BOOM == true)
		{
			BOOM = false;
			explosionPrefab.enableEmission = true;
			
			
			Instantiate(explosionPrefab, transform.position, transform.rotation);
			
			
			
		}
		
		if(Bullet_Lifetime <= 0)
			Explode();
		
		
	}
	
	void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.tag == "Enemy" || collision.gameObject.tag == "Hornet" || collision.gameObject.tag == "Turtle")
		{ 
			if (collision.gameObject.tag == "Hornet" || collision.gameObject.tag == "Turtle") {
				transform.FindChild ("Explosion Hit").gameObject.SetActive (true);
				print ("hit");
				if (transform.tag == "Bullet") {
					hitPrefab.enableEmission = true;
					// The copy is tagged "Bullet" so that handlers checking that tag treat it like
					// a bullet; it outlives this object, whose own child goes with it.
					ParticleSystem newHit = Instantiate(hitPrefab, transform.position, transform.rotation) as ParticleSystem;
					newHit.tag = "Bullet";
				}
			}
			else {
				collision.transform.GetComponent<PhotonView>().RPC("TakeDamage", PhotonTargets.All, damage);
				transform.FindChild ("Explosion Hit").gameObject.SetActive (true);
				if (transform.tag == "Bullet") {
					hitPrefab.enableEmission = true;
					ParticleSystem newHit = Instantiate(hitPrefab, transform.position, transform.rotation) as ParticleSystem;
					newHit.tag = "Bullet";
				}
				
			}
			Explode();
		}
		
		else
		{
			
		}
	}
	
	void Explode() {
		Destroy(this.gameObject);
	}
}
