using UnityEngine;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Shared handle set by the first SoundManager to wake; StartEmpty calls through it, so one
    /// must exist before the title scene's Update.
    /// </summary>
    public static SoundManager instance = null;

    public AudioSource efxSource;
    public AudioSource musicSource;

    public AudioSource footSteps;
    public AudioSource playerDamage;

    // plays the Music Source
    public void PlayMusic()
    {
        musicSource.Play();
    }

    // makes this an instance of a SoundManager that doesn't destory
    void Awake()
    {
        if (instance == null)
        {
            // Only the first copy is kept; any later one destroys its own object.
            instance = this;
        }
        else if(instance != null)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    //play sound effect, sets clip and plays some audio
    public void PlaySingleEfx(AudioClip clip)
    {
        efxSource.volume = 0.55f;
        // One source serves all effects, so a new clip cuts off the one playing; volume is set
        // each call because the louder variant changes it.
        efxSource.clip = clip;
        efxSource.Play();
    }

    public void PlaySingleEfxLouder(AudioClip clip)
    {
        efxSource.volume = 0.65f;
        efxSource.clip = clip;
        efxSource.Play();
    }

    public void PlaySingleVoice(AudioClip clip)
    {
        playerDamage.clip = clip;
        playerDamage.Play();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
