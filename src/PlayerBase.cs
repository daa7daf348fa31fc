/*
 * Keeps a kill tally for each player name, updated by remote calls, and writes it as text into the
 * local player's tab panel. RegisterPlayer adds a name at zero and RegisterKill increments it.
 * Both of them, and pressing Tab, redraw the list.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class PlayerBase : MonoBehaviour
{
    public GameObject PName;
    public Dictionary<string, int> Scores = new Dictionary<string, int>();


    void Start()
    {
    }

    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Tab))
        {
            UpdateScorePanel();
        }
    }

    private void UpdateScorePanel()
    {
        // Rebuilds the whole text from the header each time, in the dictionary's enumeration
        // order.
        Text display = GameObject.Find("MyPlayer").transform.FindChild("StatsPanel/Tab/PlayerList").GetComponent<Text>();
        display.text = "HIGHSCORE:\n";
        foreach (KeyValuePair<string, int> pair in this.Scores)
        {
            int scoreValue = pair.Value;
            display.text += " - " + pair.Key + " = " + scoreValue + "\n";
        }
    }

    [RPC]
    public void RegisterPlayer(string player)
    {
        if (this.Scores.ContainsKey(player))
        {
            this.UpdateScorePanel();
        }
        else
        {
            if (player != string.Empty)
            {
                // Register Player Name as a new key for storing the Scores
                this.Scores[player] = 0;
                // And update the scorepanel
                this.UpdateScorePanel();
                PName.GetComponent<Typer>().SetText2();
            }
        }
    }

    [RPC]
    public void RegisterKill(string killingPlayer)
    {
        // The name must already be registered, because the dictionary indexer throws
        // KeyNotFoundException for an unknown key.
        this.Scores[killingPlayer]++;
        this.UpdateScorePanel();
    }
}
