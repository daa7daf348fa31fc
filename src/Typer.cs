/*
 * Handles name entry. Once the child "PlayerName" text is non-empty, SetText spawns the local
 * player through the scene's NetworkManager and hides Name_Canvas. It copies the name onto the
 * name tag of the object named "MyPlayer", then sends it by RPC to all clients, both to that tag's
 * PhotonView and to PlayerBase on "_SCRIPTS" for registration. SetText2 repeats the labelling and
 * RPCs without spawning. Update hides the canvas whenever Deactivate is false.
 */
using UnityEngine;
using UnityEngine.UI;

public class Typer : MonoBehaviour {
	
	public string Username;
	public string pName;
	public string player;
	public bool Deactivate = true;
	public Text playerNameTag;
	public Text playerName;
	public GameObject MyPlayer;
	public Transform playerNameobject;
	public GameObject Name_Canvas;
	
	
	
	// Use this for initialization
	void Start () {
		playerName = this.transform.FindChild ("PlayerName").GetComponent<Text> ();
	}

	[RPC]
	public void SetText(string Username) 
	{
		// The argument is overwritten at once, so the name always comes from the local playerName
		// text.
		Username = playerName.text;
		if (Username != string.Empty) {
			NetworkManager NManager;
			NManager = FindObjectOfType (typeof(NetworkManager)) as NetworkManager;
			NManager.SpawnMyPlayer();
			Name_Canvas.gameObject.SetActive(false);
			
			
			MyPlayer = GameObject.Find ("MyPlayer");
			
			playerNameTag = MyPlayer.transform.FindChild("NameCanvas/Panel/PlayerNameTag").GetComponent<Text>();
			playerNameobject = MyPlayer.transform.FindChild("NameCanvas/Panel/PlayerNameTag");
			
			Username = playerName.text;
			
			playerNameTag.text = playerName.text;
			
			playerNameobject.GetComponent<PhotonView> ().RPC ("SetText", PhotonTargets.All, Username);

			player = Username;
			
			PlayerBase Script = GameObject.Find ("_SCRIPTS").GetComponent<PlayerBase>();
			Script.GetComponent<PhotonView>().RPC("RegisterPlayer", PhotonTargets.All, player);
			
		}
		
		
	}

	public void SetText2() {
		MyPlayer = GameObject.Find ("MyPlayer");
		
		playerNameTag = MyPlayer.transform.FindChild("NameCanvas/Panel/PlayerNameTag").GetComponent<Text>();
		playerNameobject = MyPlayer.transform.FindChild("NameCanvas/Panel/PlayerNameTag");
		Username = playerName.text;
		playerNameTag.text = playerName.text;
		playerNameobject.GetComponent<PhotonView> ().RPC ("SetText", PhotonTargets.All, Username);
		PlayerBase Script = GameObject.Find ("_SCRIPTS").GetComponent<PlayerBase>();
		// This sends player, which holds the typed name only after SetText has run; before that it
		// keeps its earlier value.
		Script.GetComponent<PhotonView>().RPC("RegisterPlayer", PhotonTargets.All, player);
	}
	
	
	
	// Update is called once per frame
	void Update () {
		if (Deactivate == false) {
						Name_Canvas.gameObject.SetActive (false);
				} 
		
		
	}
	
}
