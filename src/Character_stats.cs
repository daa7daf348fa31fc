using UnityEngine;

public class Character_stats : MonoBehaviour {
    [Range(0, 100)]
    public float Health = 100;
    public float Stamina = 100;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter(Collision collision)
    {
        // Each collision with a turret bullet costs 10 health; nothing here keeps it from going
        // below 0.
        if (collision.gameObject.tag == "Turret_Bullet")
        {
            Health -= 10;
        }

    }

    public void SetHealth(float Health)
    {
        this.Health = 100;
    }

}
