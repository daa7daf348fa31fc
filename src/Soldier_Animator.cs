/*
 * Adds each frame's vertical mouse movement, halved and scaled by mouseSensitivity, to a pitch
 * clamped to plus or minus updownLimitrage, and passes that pitch to the Animator's "Mouse" float.
 */
using UnityEngine;

public class Soldier_Animator : MonoBehaviour {

	private float RotSpeedY;
	private Animator anim;
	public float mouseSensitivity = 5.0f;
	public float updownLimitrage = 80.0f;
	public float rotation = 0.0f;

	
	void Start () {
		anim = this.GetComponent <Animator> ();
	}
	
	
	void Update () {
		RotSpeedY = Input.GetAxis ("Mouse Y") / 2.0f * mouseSensitivity;
		rotation += RotSpeedY;
		rotation = Mathf.Clamp (rotation, -updownLimitrage, updownLimitrage);
		anim.SetFloat ("Mouse", rotation);
	}
}
