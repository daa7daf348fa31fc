/*
 * Shows a player's name tag. The SetText RPC writes the received username into the Text component
 * on each client except the owner's, whose tag is left unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class NetworkName : Photon.MonoBehaviour {

    public Text PlayerNameTag;
    public GameObject MyPlayer; 


    // Use this for initialization
    void Start () {
        PlayerNameTag = GetComponent<Text>();

    }
	
	// Update is called once per frame
	void Update () {
        if (!photonView.isMine) {
            PlayerNameTag.text = PlayerNameTag.text;
        }
    }

    [RPC]
    public void SetText(string Username)
    {
        if (photonView.isMine)
        {
            //Do nothing
        }
        else
        {
            PlayerNameTag = GetComponent<Text>();
            PlayerNameTag.text = Username;
        }
    }
}
