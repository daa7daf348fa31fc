/*
 * Connects to Photon on start, joins a random room or creates one when joining fails, and spawns
 * the local player. Start caches every Spawn in the scene before connecting. SpawnMyPlayer picks
 * one spawn at random, turns off the standby camera and network-instantiates the Player prefab. It
 * then names the new object MyPlayer, tags it Player, and enables the controller, cameras, UI,
 * chat and rifle shooting that belong only to the local player. respawnTimer counts down in Update
 * and calls SpawnMyPlayer once it reaches zero.
 */
using UnityEngine;

public class NetworkManager : MonoBehaviour {

    Spawn[] spawnSpots;
    public GameObject standbyCamera;
    public GameObject chatCamera;
    public float respawnTimer = 0;
    public GameObject PName;

    // Use this for initialization
    void Start () {
        spawnSpots = GameObject.FindObjectsOfType<Spawn>();
        Connect();
	}

    void Connect()
    {
        // The string is the game version; Photon matches only clients that use the same version.
        PhotonNetwork.ConnectUsingSettings("NV_001");
    }

    void OnGUI()
    {
        GUILayout.Label(PhotonNetwork.connectionStateDetailed.ToString());
    }

    void OnJoinedLobby()
    {
        //Called when we join servers
        Debug.Log("OnJoinedLobby");

        PhotonNetwork.JoinRandomRoom();

    }

    void OnPhotonRandomJoinFailed()
    {
        Debug.Log("OnPhotonRandomJoinFailed");

        // Passing null as the room name lets the server generate one.
        PhotonNetwork.CreateRoom(null);

    }

    void OnJoinedRoom()
    {
        //Called when we join servers
        Debug.Log("OnJoinedRoom");
    }

    [RPC]
    public void SpawnMyPlayer()
    {
        if (spawnSpots == null)
        {
            Debug.LogError("LOL");
            return;
        }

        // Random.Range with int arguments excludes its upper bound, so the index stays inside the
        // array.
        Spawn MyStart = spawnSpots[Random.Range(0, spawnSpots.Length)];

        standbyCamera.SetActive(false);

        GameObject _MyPlayer = PhotonNetwork.Instantiate("Player" , MyStart.transform.position, 
            MyStart.transform.rotation, 0);

        // Other scripts look up the local player by the name MyPlayer, so this rename has to
        // happen before they search.
        _MyPlayer.name = "MyPlayer";
        _MyPlayer.tag = "Player";

        PName.GetComponent<Typer>().SetText2();

        _MyPlayer.GetComponent<Player_Controller>().enabled = true;
        _MyPlayer.GetComponent<CameraSwitch>().enabled = true;
        _MyPlayer.GetComponent<AudioListener>().enabled = true;
        _MyPlayer.transform.FindChild("FPSCam").gameObject.SetActive(true);
        _MyPlayer.transform.FindChild("Music").gameObject.SetActive(true);
        _MyPlayer.transform.FindChild("MainCam").gameObject.SetActive(true);
        _MyPlayer.transform.FindChild("ScopedCam").gameObject.SetActive(true);
        _MyPlayer.transform.FindChild("UICAM").gameObject.SetActive(true);
        _MyPlayer.transform.FindChild("StatsPanel").gameObject.SetActive(true);
        _MyPlayer.transform.FindChild("StatsPanel/Chat").gameObject.SetActive(true);
        _MyPlayer.transform.FindChild("StatsPanel/Chat/InputField").gameObject.SetActive(true);
        _MyPlayer.transform.FindChild("Soldier/AnimationPuppet/globalMove01/Joints01/SpineHipsJoint/SpineAbdomenJoint/SpineChestJoint/SpineSternumJoint/r_shoulder/joint2 1/r_uparm/r_elbow/r_botarm/r_wrist/Digital_Rifle/bullet_spawn_point_Rifle").GetComponent<Shooting>().enabled = true;
        chatCamera.SetActive(true);
        chatCamera.transform.FindChild("StatsPanel/Chat/ChatText").gameObject.SetActive(true);
    }
	

    [RPC]
    void Update()
    {
        // Only a positive timer counts down, so each time the timer is set, it triggers one spawn.
        if (respawnTimer > 0)
        {
            respawnTimer -= Time.deltaTime;
            if (respawnTimer <= 0)
            {
                SpawnMyPlayer();
            }
        }
    }
}
