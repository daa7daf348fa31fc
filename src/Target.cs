using UnityEngine;

public class Target : MonoBehaviour {
	public float Hits = 100;
	public float Heals;
	public Material REDMaterialRef;
	public Material GREENMaterialRef;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Runs on every client the RPC reaches, so each copy of the target subtracts the same damage
	/// amount.
	/// </summary>
	[RPC]
	public void TakeDamage(float amt)
	{
		Hits -= amt;
		if(Hits <= 0)
		{
			// Once hits reach zero they reset to the Heals value and the material turns red.
			Hits = Heals;
			GetComponent<Renderer>().material = REDMaterialRef;
		}
		
		// The green material overrides the red one whenever Heals is 100 or more, even in the same
		// call.
		if(Heals >= 100)
		{
			GetComponent<Renderer>().material = GREENMaterialRef;
		}
		
	}
}
