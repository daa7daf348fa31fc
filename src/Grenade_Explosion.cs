/*
 * Applies one burst of area damage when a tagged target first touches this trigger. It searches a
 * 10-unit sphere on the Enemy layer. Enemy and Player hits get 100 damage through a TakeDamage RPC
 * sent to all clients, while Hornet and Turtle hits only set a flag on their Turret_Core.
 */
using UnityEngine;

public class Grenade_Explosion : MonoBehaviour {

    public float damage = 100f;
    public float radius = 10f;
    public Collider[] colliders;
    public LayerMask enemyLayer;
    private bool exploded = false;

    void Start () {
        // Shifts a single bit to the layer's index to build the mask OverlapSphere expects, so
        // only colliders on the Enemy layer are found.
        enemyLayer = 1 << LayerMask.NameToLayer("Enemy");
    }

    // Update is called once per frame
    void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (!exploded && (other.gameObject.tag == "Enemy" || other.gameObject.tag == "Hornet" || other.gameObject.tag == "Turtle" || other.gameObject.tag == "Player"))
        {

            // Only the first entry searches, so each target in the radius is hit once.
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
                    coll.GetComponentInChildren<Turret_Core>().nadedamage = true;
                }
            }
        }
    }

}
