/*
 * Makes one wider, weaker area hit when a tagged target first enters this trigger: 20 damage in a
 * 25-unit sphere on the Enemy layer. Enemy and Player targets receive a TakeDamage RPC sent to all
 * clients. Hornet and Turtle targets instead get the splash flag set on their Turret_Core.
 */
using UnityEngine;

public class Grenade_SplashExplosion : MonoBehaviour {

    public float damage = 20f;
    public float radius = 25f;
    public Collider[] colliders;
    public LayerMask enemyLayer;
    private bool exploded = false;

    // Use this for initialization
    void Start () {
        enemyLayer = 1 << LayerMask.NameToLayer("Enemy");
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (!exploded && (other.gameObject.tag == "Enemy" || other.gameObject.tag == "Hornet" || other.gameObject.tag == "Turtle" || other.gameObject.tag == "Player"))
        {

            // Set before the search, so any later trigger entry does nothing and only one search
            // runs.
            exploded = true;
            colliders = Physics.OverlapSphere(this.transform.position, radius, enemyLayer);
            foreach (Collider coll in colliders)
            {
                if (coll.gameObject.tag == "Enemy" || coll.gameObject.tag == "Player")
                {
                    coll.GetComponent<PhotonView>().RPC("TakeDamage", PhotonTargets.All, damage);
                }
                if (coll.gameObject.tag == "Hornet" || coll.gameObject.tag == "Turtle")
                {
                    coll.GetComponentInChildren<Turret_Core>().nadesplashdamage = true;
                }

            }
        }
    }
}
