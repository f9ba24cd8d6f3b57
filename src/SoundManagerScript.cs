/*
 * Creates one AudioSource per assigned clip on this GameObject at Start and publishes them in
 * static fields, so other scripts can play sounds without a reference. Every source gets the
 * volume stored under the PlayerPrefs key "music", defaulting to 1. Only the music source plays on
 * start and loops. ChangeVolum rereads that key and applies it to every source.
 */
using UnityEngine;


public class SoundManagerScript : MonoBehaviour {

    public AudioClip netAudioClip;
    public AudioClip perfectAudioClip;
    public AudioClip ballAudioClip;
    public AudioClip starAudioClip;
    public AudioClip gameOverAudioClip;
    public AudioClip flickAudioClip;
    public AudioClip ballBounceAudioClip;
    public AudioClip musicAudioClip;
    public AudioClip gameMusicAudioClip;
    public AudioClip uiBottonClip;
    public AudioClip ShaoziClip;

    /// <summary>
    /// These stay null until Start runs, and a second instance of this script would overwrite them
    /// with its own sources.
    /// </summary>
    public static AudioSource netAudioSource;
    public static AudioSource perfectAudioSource;
    public static AudioSource ballAudioSource;
    public static AudioSource starAudioSource;
    public static AudioSource gameOverAudioSource;
    public static AudioSource flickAudioSource;
    public static AudioSource ballBounceAudioSource;
    public static AudioSource musicAudioSource;
    public static AudioSource uiBottonAudioSource;
    public static AudioSource ShaoziAudioSource;

    /// <summary>
    /// Each call adds a new AudioSource to this GameObject set up with the given clip, autoplay
    /// flag, loop flag and volume.
    /// </summary>
    private AudioSource AddAudio (AudioClip clip, bool playOnAwake, bool loop, float volume)

        
    {

        AudioSource newAudio = gameObject.AddComponent<AudioSource>();

        newAudio.clip =  clip;

        newAudio.playOnAwake = playOnAwake;

        newAudio.loop = loop;

        newAudio.volume = volume;

        return newAudio;

    }


    void Start () {

        // A missing key means full volume; the stored float is used as-is, so 0 mutes every source
        // and 0.5 halves them all.
        float iValue = 1.0f;

        if(PlayerPrefs.HasKey("music")){
            iValue = PlayerPrefs.GetFloat("music");
        }


        netAudioSource = AddAudio(netAudioClip, false, false, iValue);
        perfectAudioSource = AddAudio(perfectAudioClip, false, false, iValue);
        ballAudioSource = AddAudio(ballAudioClip, false, false, iValue);
        starAudioSource = AddAudio(starAudioClip, false, false, iValue);
        gameOverAudioSource = AddAudio(gameOverAudioClip, false, false, iValue);
        flickAudioSource = AddAudio(flickAudioClip, false, false, iValue);
        ballBounceAudioSource = AddAudio(ballBounceAudioClip, false, false, iValue);
        uiBottonAudioSource = AddAudio(uiBottonClip, false, false, iValue);
        ShaoziAudioSource = AddAudio(ShaoziClip, false, false, iValue);
        // Only the music source loops, and it is started explicitly on the next line rather than
        // relying on playOnAwake.
        musicAudioSource = AddAudio(musicAudioClip, true, true, iValue);

        musicAudioSource.Play();
    }

    /// <summary>
    /// Throws if called before Start has filled the static sources; only the sources created at
    /// Start are affected.
    /// </summary>
    public static void ChangeVolum()
    {
        float iValue = 1.0f;

        if (PlayerPrefs.HasKey("music"))
        {
            iValue = PlayerPrefs.GetFloat("music");
        }

        netAudioSource.volume = iValue;
        perfectAudioSource.volume = iValue;
        ballAudioSource.volume = iValue;
        starAudioSource.volume = iValue;
        gameOverAudioSource.volume = iValue;
        flickAudioSource.volume = iValue;
        ballBounceAudioSource.volume = iValue;
        musicAudioSource.volume = iValue;
        uiBottonAudioSource.volume = iValue;
        ShaoziAudioSource.volume = iValue;
    }
}
