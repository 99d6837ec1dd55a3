/*
 * Plays the game's three sound effects through one AudioSource on the same object, fetched in
 * Start. Other scripts call it through Instance, found on the DataHolder object. Every method
 * swaps the clip on that single source, so a new sound stops whichever one was playing.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    private AudioSource audioSource;

    public AudioClip uiClip;

    public AudioClip ballHitClip;

    public AudioClip itemDestroyClip;

    private static AudioManager _instance;

    public static AudioManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.Find("DataHolder").GetComponent<AudioManager>();
            }

            return _instance;
        }
    }

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void playUIMusic()
    {
        audioSource.clip = uiClip;
        audioSource.Play();
    }

    public void playBallHit()
    {
        audioSource.clip = ballHitClip;
        audioSource.Play();
    }

    public void playItemDestroy()
    {
        audioSource.clip = itemDestroyClip;
        audioSource.Play();
    }
}
