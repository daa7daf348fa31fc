/*
 * Lets the local player type chat messages and broadcast them to every client. Only on the owner's
 * copy, pressing Y disables the character controller, the camera switcher and the dolly camera,
 * then focuses the input field and shows the chat. Return, Fire1 or Fire2 re-enables them, clears
 * and disables the field, and starts an eight-second timer, after which the field fades out.
 * AddChatEvent prefixes the sender's name tag and sends the line through the Chat object's
 * PhotonView, so every client runs AddChatEvent_RPC.
 */
using UnityEngine;
using UnityEngine.UI;

public class Chat_Typer : MonoBehaviour
{
    public InputField input;
    public Text inputText;
    public bool Keypressed;
    public Text PName;

    public float chatTimer;
    public bool chattimerBool;

    // Use this for initialization
    void Start()
    {
        input = this.GetComponentInChildren<InputField>();
        inputText = transform.FindChild("InputField").GetComponent<Text>();
        PName = transform.parent.parent.FindChild("NameCanvas/Panel/PlayerNameTag").GetComponent<Text>();
        PName.CrossFadeAlpha(0f, 2f, false);
    }

    public void AddChatEvent(string evt)
    {
        // Empty submissions are dropped, so a bare name prefix is never sent.
        if (evt != string.Empty)
        {
            evt = this.PName.text + ": " + evt;
            Chat chat = GameObject.Find("SceneCam/Chat_Camera/StatsPanel/Chat").GetComponent<Chat>();
            chat.GetComponent<PhotonView>().RPC("AddChatEvent_RPC", PhotonTargets.All, evt);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (this.GetComponent<PhotonView>().isMine)
        {
            if (Input.GetKeyDown(KeyCode.Y) == true){
                // Keypressed stops a second Y press from rerunning the setup while the field is
                // already open.
                if (!Keypressed)
                {
                    blockall();
                    input.interactable = true;
                    input.ActivateInputField();
                    input.Select();
                    Keypressed = true;
                    input.image.CrossFadeAlpha(1f, 0.2f, false);
                    Chat chat = GameObject.Find("SceneCam/Chat_Camera/StatsPanel/Chat").GetComponent<Chat>();
                    chat.chatvisibility();
                }
            }
            else if (Input.GetKey(KeyCode.Return) && Keypressed == true || Input.GetButtonDown("Fire1") && Keypressed == true|| Input.GetButtonDown("Fire2") && Keypressed == true)
            {
                blockalloff();
                this.input.text = string.Empty;
                input.interactable = false;
                Keypressed = false;
                chatTimer = 8;
                chattimerBool = true;
            }
        }
        // The fade timer is checked on every copy, but only the owner's branch above ever starts
        // it.
        if (chattimerBool)
        {
            chatTimer -= Time.deltaTime;
            if (chatTimer < 0)
            {
                chatTimer = 0;
                input.image.CrossFadeAlpha(0, 2f, false);
                chattimerBool = false;
            }
        }
    }

    /// <summary>
    /// blockall and blockalloff set the same four things on the object named MyPlayer to opposite
    /// values, so they must be called as a pair; setting dashCooldown to true is part of the
    /// freeze.
    /// </summary>
    void blockall ()
    {
        GameObject.Find("MyPlayer").GetComponent<CharacterController>().enabled = false;
        GameObject.Find("MyPlayer").GetComponent<CameraSwitch>().enabled = false;
        GameObject.Find("MyPlayer/MainCam/Cam3rd/Camera3rd").GetComponent<Dollycamera>().enabled = false;
        GameObject.Find("MyPlayer").GetComponent<Player_Controller>().dashCooldown = true;
    }

    void blockalloff()
    {
        GameObject.Find("MyPlayer").GetComponent<CharacterController>().enabled = true;
        GameObject.Find("MyPlayer").GetComponent<CameraSwitch>().enabled = true;
        GameObject.Find("MyPlayer/MainCam/Cam3rd/Camera3rd").GetComponent<Dollycamera>().enabled = true;
        GameObject.Find("MyPlayer").GetComponent<Player_Controller>().dashCooldown = false;
    }
}
