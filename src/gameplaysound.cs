/*
 * Keeps a music player alive across scene loads under the name other scripts look up. It starts
 * the music only if the music is not already playing and the saved music setting is 1.
 */
using UnityEngine;

public class gameplaysound : MonoBehaviour {

    public AudioSource music;

    void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
        transform.gameObject.name = "GamePlaySound";
    }

	void Start () {
        if (!music.isPlaying)
        {

            if (MyPrefab.getMusicState() == 1)
            {
                music.Play();
            }
            else
            {
                music.Stop();
            }
        } 
	}
}
