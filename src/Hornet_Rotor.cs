using UnityEngine;

public class Hornet_Rotor : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Spins 10 degrees per frame around Y, so the speed depends on the frame rate.
        transform.Rotate(Time.deltaTime, 10f, 0f);
	}
}
