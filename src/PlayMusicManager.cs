/*
 * Plays menu music on this object's AudioSource, and on the home page a random clip every five
 * seconds. PlayMusic and GameStart switch on a scene name; nothing in this class calls them.
 */
using UnityEngine; 
using System.Collections.Generic;  

public class PlayMusicManager : MonoBehaviour {

    public AudioClip[] audioClips;
    public AudioClip homepage;
    public AudioClip selectmoto;
    public AudioClip startmoto;
    public AudioClip selectroad;
    private AudioSource audioSource;
    private AudioListener audioListener;
    private static Dictionary<string, int> ar; 
    private static Dictionary<string, int> at;

    // Use this for initialization
    void Start () {
        audioSource = gameObject.GetComponent<AudioSource>();
        audioListener = gameObject.GetComponent<AudioListener>();

        // Once the game has started, the music is shut off and both references cleared, so
        // PlayMusic must fetch them again.
        if (Common.gameIsStart)
        {
            CloseMusic();
            audioSource = null;
            audioListener = null;
        }

    }
	
	// Update is called once per frame
	void Update () {
	
	}


    void AudioControl()
    {
        if (Common.isMusic)
        {
            // Random.Range with int bounds excludes the top value, so only the first four clips
            // are used.
            int index = Random.Range(0, 4);

            audio.PlayOneShot(audioClips[index]);
        }
        
    }
    void PlayMusic(string scene)
    {
        audioSource = gameObject.GetComponent<AudioSource>();
        audioListener = gameObject.GetComponent<AudioListener>();
        // Re-enables both components, since CloseMusic may have turned them off.
        audioSource.enabled = true;
        audioListener.enabled = true;

        switch (scene)
        {
            case "homepage"://play homepage music
                audioSource.clip = homepage;
                audioSource.Play();
                // Only the home page schedules the random clips, first after 5 s and then every 5
                // s; the other scenes cancel them.
                InvokeRepeating("AudioControl", 5f, 5f);
                break;
            case "selectmoto"://play select moto music
                audioSource.clip = selectmoto;
                audioSource.Play();
                CancelInvoke("AudioControl"); 
                break;
            case "selectroad":
                 audioSource.clip = selectroad;
                 audioSource.Play();
                 CancelInvoke("AudioControl"); 
                 break;
        }
    }
    

    /// <summary>
    /// Disables both components, pauses playback and stops the random clips.
    /// </summary>
    void CloseMusic()
    {
        audioSource.enabled = false;
        audioListener.enabled = false;
        audio.Pause(); 
        CancelInvoke("AudioControl"); 
    }

    void GameStart(string scene)
    {
        switch (scene)
        {
            case "homepage":
                CloseMusic();
                break;
            case "selectmoto":
                // On motorcycle selection the music pauses and the start sound plays once.
                audioSource.Pause();
                audio.PlayOneShot(startmoto);
                break;
            case "selectroad":
                break;
        }
    }
}
