using UnityEngine;

public class Music : MonoBehaviour {

    public AudioClip[] songs;

    private int currentSong;

    private AudioSource audio;

    void Start () {
        audio = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // When a song ends the next one plays, in turn.
        if (!audio.isPlaying)
        {
            currentSong++;
            if (currentSong >= songs.Length)
            {
                currentSong = 0;
            }

            audio.clip = songs[currentSong];
            audio.Play();
        }
    }

}
