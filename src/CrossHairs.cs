/*
 * Draws the crosshair texture at its native size, centred on screen, by moving its top-left corner
 * half its width and height away from the screen centre.
 */
using UnityEngine;

public class CrossHairs : MonoBehaviour {

    public Texture2D crosshairImage;

    void OnGUI()
    {
        float xMin = (Screen.width / 2) - (crosshairImage.width / 2);
        float yMin = (Screen.height / 2) - (crosshairImage.height / 2);
        GUI.DrawTexture(new Rect(xMin, yMin, crosshairImage.width, crosshairImage.height), crosshairImage);
    }
}
