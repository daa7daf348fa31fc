/*
 * Moves the local player to this object's position when its one-second timer runs out. When 0.5 to
 * 0.4 seconds remain, it turns on the sparkle emission and, on the copy tagged Nade, switches the
 * player's gravity off. At zero it restores gravity, sends the Jump RPC to all clients and
 * destroys itself. Jump pauses position streaming on the player, moves it there, resumes streaming
 * and plays the teleport clip, again only where the tag is Nade.
 */
using UnityEngine;

public class Jump_Nade : MonoBehaviour {

    public float Nade_Lifetime = 1;
    Vector3 Targetpoint;
    Vector3 Target;
    Vector3 offset;
    private ParticleSystem Sparkles;
    CharacterController _characterController;
    public Player_Controller playercc;
    public bool playerContact = false;
    GameObject Player;
    public NetworkChar MyPlayer;
    public AudioClip teleport;



	// Use this for initialization
	void Start () {
        _characterController = GameObject.Find("MyPlayer").GetComponent<CharacterController>();
        playercc = GameObject.Find("MyPlayer").GetComponent<Player_Controller>();
        Sparkles = GetComponentInChildren<ParticleSystem>();
        Sparkles.enableEmission = false;
        Player = GameObject.Find("MyPlayer");
    }
	
	// Update is called once per frame
	void Update () {
        Nade_Lifetime -= Time.deltaTime;
        if (Nade_Lifetime < 0.5 && Nade_Lifetime > 0.4) {
            Sparkles.enableEmission = true;
            if (this.gameObject.tag == "Nade")
                playercc.gravity = false;
        } 
        if (Nade_Lifetime <= 0)
        {
            // Gravity must come back before the object is destroyed, or it stays off; only the
            // thrower's copy switches it.
            if (this.gameObject.tag == "Nade")
                playercc.gravity = true;
            GetComponent<PhotonView>().RPC("Jump", PhotonTargets.All);
            Explode();
        }
    }

    [RPC]
    void Jump()
    {
        if (this.gameObject.tag == "Nade")
        {
            // streamingyes turns NetworkChar streaming and interpolation off, so the jump isn't
            // pulled back toward stale positions; streamingno turns it back on after the move.
            Player.GetComponent<PhotonView>().RPC("streamingyes", PhotonTargets.All);
            Player.transform.position = transform.position;
            Player.GetComponent<PhotonView>().RPC("streamingno", PhotonTargets.All);
            GetComponent<AudioSource>().PlayOneShot(teleport);
        }

    }
    void Explode()
    {
        Destroy(this.gameObject);
    }
}
