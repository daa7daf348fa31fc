/*
 * Exposes one method that closes the application through Application.Quit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class Quit : MonoBehaviour {
	
	public void Quit_Game()
	{
		Application.Quit();
	}
}
