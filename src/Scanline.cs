/*
 * Draws the scanline texture stretched over the entire screen on every GUI pass, starting from the
 * top-left corner.
 */
using UnityEngine;

public class Scanline : MonoBehaviour {

    public Texture2D scanLineImage;

	void OnGUI()
    {
        float posx = Screen.width / 2 - Screen.width / 2;
        float posy = Screen.height / 2 - Screen.height / 2;
        GUI.DrawTexture(new Rect(posx, posy, Screen.width, Screen.height), scanLineImage, ScaleMode.StretchToFill);
    }
	
}
