/*
 * Switches the player's view among four cameras: a third-person view, its zoomed variant, a
 * first-person view and its scoped variant. Start enables only the third-person camera. Each
 * Update then reads input in a fixed order. Z mirrors the zoom camera's local x offset from one
 * side to the other. The POV button toggles between third and first person. Holding Fire2 swaps
 * the active camera for its zoomed or scoped partner, and releasing it swaps back. The private
 * fpscam and thirdcam flags record which perspective is active, so the Fire2 handlers know which
 * pair to swap.
 */
using UnityEngine;

public class CameraSwitch : MonoBehaviour {
    public Camera Camera3rd;
    public Camera Camera3rdzoom;
	public Camera CameraFPS;
	public Camera CameraFPSScoped;
    public bool shoulderswitch = true;
	public bool POVswitch = true;
	
	/// <summary>
	/// After Start and after every POV toggle, exactly one of these two flags is true, because both
	/// paths set them as opposites.
	/// </summary>
	private bool fpscam;
	private bool thirdcam;

    // Use this for initialization
    void Start () {
        //turn on the main cam by default
		Camera3rd.enabled = true;
        Camera3rdzoom.enabled = false;
		CameraFPS.enabled = false;
		CameraFPSScoped.enabled = false;
		fpscam = false;
		thirdcam = true;
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Z))
        {
            if (shoulderswitch)
            {
                Camera3rdzoom.transform.localPosition = new Vector3(-0.398f, 0.214f, -0.53f);
                shoulderswitch = false;
            }
            else
            {
                Camera3rdzoom.transform.localPosition = new Vector3(0.398f, 0.214f, -0.53f);
                shoulderswitch = true;
            }
        }
		
		if (Input.GetButtonDown("POV"))
        {
            //toggle the cameras
            if (POVswitch)
            {
				fpscam = true;
				thirdcam = false;
                CameraFPS.enabled = true;
			    CameraFPSScoped.enabled = false;
                Camera3rd.enabled = false;
                Camera3rdzoom.enabled = false;
                POVswitch = false;
            }
            else
            {
				fpscam = false;
				thirdcam = true;
                CameraFPS.enabled = false;
			    CameraFPSScoped.enabled = false;
                Camera3rd.enabled = true;
                Camera3rdzoom.enabled = false;
				POVswitch = true;
            }
        }
		if (Input.GetButtonDown("Fire2"))
		{
			if (thirdcam == true)
			{
				Camera3rd.enabled = false;
                Camera3rdzoom.enabled = true;
			}
			if (fpscam == true)
			{
				CameraFPS.enabled = false;
                CameraFPSScoped.enabled = true;
			}
		}
		
		if (Input.GetButtonUp("Fire2"))
		{
			if (thirdcam == true)
			{
				Camera3rd.enabled = true;
				Camera3rdzoom.enabled = false;
			}
			if (fpscam == true)
			{
                CameraFPS.enabled = true;
				CameraFPSScoped.enabled = false;
			}
		}
	}
	
}
