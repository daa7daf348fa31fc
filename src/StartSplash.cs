using UnityEngine;
using System.Collections;

public class StartSplash : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Waits 5 seconds, then loads the scene at build index 1.
		StartCoroutine( MyLoadLevel(5, 1) );
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Waits the given number of seconds in real game time, then loads the scene by its build
	/// index.
	/// </summary>
	private IEnumerator MyLoadLevel(float delay, int level)
	{
		yield return new WaitForSeconds(delay);
		Application.LoadLevel(level);
		
	}
}
