using UnityEngine;

public class Spawn : MonoBehaviour {

	/// <summary>
	/// Team number for this spawn point; it defaults to 0.
	/// </summary>
	public int teamId = 0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
