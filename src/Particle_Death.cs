/*
 * Destroys a hit-effect object after its lifetime and, for objects tagged Bullet, also flashes the
 * local player's hit marker. On its first Update, a Bullet-tagged object shortens its lifetime to
 * one second and shows the marker, which becomes fully opaque and then fades out over half a
 * second. When the lifetime ends, the object hides the marker again, if the player exists, and
 * destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class Particle_Death : MonoBehaviour {

    public float Bullet_Lifetime = 2.5f;
    private Image Hitmark;
    private GameObject MyPlayer;
    private bool hitconfirm = false;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (transform.tag == "Bullet" && hitconfirm == false)
        {
            Bullet_Lifetime = 1;
            hitmarker();
            hitconfirm = true;
        }
        Bullet_Lifetime -= Time.deltaTime;
        if (Bullet_Lifetime <= 0) {
            Explode();
        }
    }
    void hitmarker()
    {
        MyPlayer = GameObject.Find("MyPlayer");
        // No marker while the local player is away, as during the respawn delay.
        if (MyPlayer == null)
            return;
        Hitmark = MyPlayer.transform.FindChild("StatsPanel/HitMark").GetComponent<Image>();
        MyPlayer.transform.FindChild("StatsPanel/HitMark").gameObject.SetActive(true);
        Hitmark.CrossFadeAlpha(1f, 0f, false);
        Hitmark.CrossFadeAlpha(0f, 0.5f, false);

    }

    void Explode()
    {
        if (transform.tag == "Bullet")
        {
            MyPlayer = GameObject.Find("MyPlayer");
            if (MyPlayer != null)
                MyPlayer.transform.FindChild("StatsPanel/HitMark").gameObject.SetActive(false);
        }
        Destroy(this.gameObject);
    }
}
