using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class Score : MonoBehaviour {

    public float points;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Adds amt with no bounds, so a negative amt lowers points.
	/// </summary>
	public void KillConfirmed(float amt)
    {
		points += amt;
	}

}
