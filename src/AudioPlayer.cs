using Holoville.HOTween;
using UnityEngine;


/// <summary>
/// Plays the music and the sounds.
/// </summary>
public class AudioPlayer : MonoBehaviour
{
    private static AudioPlayer _instance;

    /// <summary>
    /// Gets the audio player.
    /// </summary>
    public static AudioPlayer Instance
    {
        get { return UnityUtil.GetManager(ref _instance); }
    }

    public AudioSource Music { get; private set; }
    public AudioSource Sounds { get; private set; }

    /// <summary>
    /// Gets / sets the pitch of all audio; 0 silences it.
    /// </summary>
    public float Pitch
    {
        get { return Music.pitch; }
        set { Music.pitch = Sounds.pitch = value; }
    }

    /// <summary>
    /// Gets / sets the music's volume.
    /// </summary>
    public float Volume
    {
        get { return Music.volume; }
        set { Music.volume = value; }
    }

    private void Awake()
    {
        Music = gameObject.AddComponent<AudioSource>();
        Sounds = gameObject.AddComponent<AudioSource>();
    }

    public void PlayMusic(AudioClip clip)
    {
        HOTween.Kill(this);
        Volume = 1.0f;
        Music.clip = clip;
        Music.loop = true;
        Music.Play();
    }

    public void StopMusic()
    {
        Music.Stop();
    }

    public void PlaySound(AudioClip clip)
    {
        Sounds.clip = clip;
        Sounds.Play();
    }

    /// <summary>
    /// Fades the music out over the duration, in real time.
    /// </summary>
    public void FadeOut(float duration = 1.0f)
    {
        HOTween.To(this, duration, new TweenParms().Prop("Volume", 0.0f).UpdateType(UpdateType.TimeScaleIndependentUpdate));
    }
}
