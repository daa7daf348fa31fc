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
        // When a song ends a random one plays; it can repeat. currentSong is counted but never
        // used to choose.
        if (!audio.isPlaying)
        {
            currentSong++;
            if (currentSong >= songs.Length)
            {
                currentSong = 0;
            }

            audio.clip = songs[Random.Range(0, songs.Length)];
            audio.Play();
        }
    }

}
