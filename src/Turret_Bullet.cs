/*
 * Removes the turret's projectile after Bullet_Lifetime seconds, or on hitting a "Player"-tagged
 * object, which first gets a TakeDamage RPC for damage sent to all clients; other hits leave it
 * flying.
 */
using UnityEngine;


public class Turret_Bullet : MonoBehaviour {
	public float Bullet_Lifetime = 2.0f;
	public float damage = 10.0f;
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		Bullet_Lifetime -= Time.deltaTime;
		if(Bullet_Lifetime <= 0)
			Explode();
		
		
	}
	
	void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.tag == "Player")
		{
			collision.transform.GetComponent<PhotonView>().RPC("TakeDamage", PhotonTargets.All, damage);
			Destroy(this.gameObject);
		}
		
		else
		{
			
		}
	}
	
	void Explode() {
		Destroy(this.gameObject);
	}
	
}
