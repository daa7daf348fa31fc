using UnityEngine;

/// <summary>
/// M turns motion blur off and N turns it back on, on this camera.
/// </summary>
public class Motionbluroff : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.M))
            
        {
            transform.GetComponent<UnityStandardAssets.ImageEffects.MotionBlur>().enabled = false;
        }

        if (Input.GetKeyDown(KeyCode.N))
        {
            transform.GetComponent<UnityStandardAssets.ImageEffects.MotionBlur>().enabled = true;
        }
    }
}
