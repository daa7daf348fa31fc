/*
 * Synchronises a networked character's position and rotation. The owner writes rotation and then
 * position on each serialization. Other clients read them in the same order and, each frame, move
 * 15% of the remaining gap toward them; a 1-unit gap shrinks to 0.85 after one frame. While
 * streams is false, set by the streamingyes RPC, neither sending nor interpolation happens until
 * streamingno sets it back.
 */
using UnityEngine;

public class NetworkChar : Photon.MonoBehaviour {

	Vector3 realPosition = Vector3.zero;
    Quaternion realRotation = Quaternion.identity;
    public bool streams = true;

    // Use this for initialization
    void Start () {
		realPosition = transform.position;
		realRotation = transform.rotation;
	}
	
	// Update is called once per frame
	void Update () {

        if (streams==true)
        { 
		if (photonView.isMine == true)
		{
			//Do nothing
			return;
		}

		transform.position = Vector3.Lerp(transform.position, realPosition, 0.15f);
        transform.rotation = Quaternion.Slerp(transform.rotation, realRotation, 0.15f);
        }
    }

    [RPC]
    public void streamingno()
    {
        streams = true;
    }

    [RPC]
    public void streamingyes()
    {
        streams = false;
    }

    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (streams==true)
        {
            if (stream.isWriting == true)
            {
            //Our player
            stream.SendNext(transform.rotation);
            stream.SendNext(transform.position);
            }else{
            //I am watching
            realRotation = (Quaternion)stream.ReceiveNext();
            realPosition = (Vector3)stream.ReceiveNext();
            }
        }
    }
}
