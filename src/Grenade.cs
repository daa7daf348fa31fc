/*
 * Counts down a fuse and then plays the explosion. Once less than 0.1 seconds remain, it activates
 * the PixelExplosion, BOOM and Splash children on each frame and spawns explosionPrefab. When the
 * timer drops below zero, the grenade destroys itself.
 */
using UnityEngine;

public class Grenade : MonoBehaviour {

    public GameObject explosionPrefab;

    public float Nade_Lifetime = 2.5f;

    public bool BOOM = true;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        Nade_Lifetime -= Time.deltaTime;
        if (Nade_Lifetime < 0.1)
        {
            transform.FindChild("PixelExplosion").gameObject.SetActive(true);
            // BOOM limits the spawn to one, since this branch runs on every frame of the final 0.1
            // seconds.
            if (BOOM == true)
            {
                Instantiate(explosionPrefab, transform.position, transform.rotation);
                BOOM = false;
            }
            transform.FindChild("BOOM").gameObject.SetActive(true);
            transform.FindChild("Splash").gameObject.SetActive(true);
            if (Nade_Lifetime < 0) {
                Explode();
            }
        }

    }
    void Explode()
    {
        Destroy(transform.gameObject);
    }
}
