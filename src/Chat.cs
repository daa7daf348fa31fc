/*
 * Keeps the most recent chat lines received over the network and shows them in a text box that
 * fades out after a timeout. AddChatEvent_RPC appends a line, trims the oldest lines beyond
 * maxMessagesOnChat and raises a flag. The next Update clears the display string, rebuilds it from
 * the list, makes the chat fully visible and starts an eight-second timer. When the timer runs
 * out, the text and its box fade to transparent over two seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Chat : MonoBehaviour
{
    public string display = string.Empty;
    public Text ChatText;
    public Image chatBox;
    public string chatMsg;
    public int maxMessagesOnChat = 8;
    public float chatTimer;
    public static bool isChatOpen;
    public List<string> chatEvents;
    public Text PName;
    public InputField input;

    bool newEvent = false;
    private bool chattimerBool;

    public void Start()
    {
        PName = GameObject.Find("MyPlayer/NameCanvas/Panel/PlayerNameTag").GetComponent<Text>();
        ChatText = transform.FindChild("ChatText").GetComponent<Text>();
        input = this.GetComponentInChildren<InputField>();
        chatBox = this.GetComponent<Image>();
        chatEvents = new List<string>();
    }

    [RPC]
    public void AddChatEvent_RPC(string evt)
    {
        chatEvents.Add(evt);
        // With the default of 8, a ninth message drops the oldest one, so the list holds eight; a
        // loop rather than a single removal also copes with a limit lowered at runtime.
        while (chatEvents.Count > maxMessagesOnChat)
        {
            chatEvents.RemoveAt(0);
        }

        newEvent = true;
    }

    public void UpdateChat()
    {
        foreach (string l in chatEvents)
        {

            display += l + "\n";

        }
        ChatText.text = display;
    }

    public void chatvisibility()
    {
        ChatText.CrossFadeAlpha(1f, 0.2f, false);
        chatBox.CrossFadeAlpha(1f, 0.2f, false);
        chattimerBool = true;
        chatTimer = 8;
    }

    void Update()
    {
        //when a new event comes in clear the string and update it
        if (this.newEvent)
        {
            this.display = string.Empty;
            UpdateChat();
            this.newEvent = false;
            chatvisibility();
        }
        //show the chat then fade it away after the time is up
        if (chattimerBool)
        {

            chatTimer -= Time.deltaTime;
            if (chatTimer < 0)
            {
                chatTimer = 0;
                chattimerBool = false;
                ChatText.gameObject.SetActive(true);
                ChatText.CrossFadeAlpha(0, 2f, false);
                chatBox.CrossFadeAlpha(0, 2f, false);
            }
        }
    }
}
