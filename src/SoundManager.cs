using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    public AudioSource music;
    public AudioSource click;
    public AudioSource fireworks;

    // Lives across scene loads; a scene makes it only when none lives yet.
    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    // The saved sound is 1 (on) when never saved; 0 silences the click and the fireworks.
    bool SoundIsOn()
    {
        return PlayerPrefs.GetInt("sound", 1) == 1;
    }

    public void ButtonSound()
    {
        if (SoundIsOn())
        {
            click.Play();
        }
    }

    public void FireWorksSound()
    {
        if (SoundIsOn())
        {
            fireworks.Play();
        }
    }

    // Starting the music while it plays does not restart it.
    public void StartGamePlaySound()
    {
        if (!music.isPlaying)
        {
            music.Play();
        }
    }

    public void StopGamePlaySound()
    {
        music.Stop();
    }
}
