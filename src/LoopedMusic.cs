using UnityEngine;


/// <summary>
/// Music that is one looped sound.
/// </summary>
public abstract class LoopedMusic : IMusic
{
    private readonly string _clipName;

    protected LoopedMusic(string clipName)
    {
        _clipName = clipName;
    }

    public AudioClip Clip { get; private set; }

    public void Load(AudioManager audioManager)
    {
        Clip = audioManager.Load(_clipName);
    }
}
