using UnityEngine;


/// <summary>
/// A piece of music.
/// </summary>
public interface IMusic
{
    /// <summary>
    /// Gets the music's sound, once loaded.
    /// </summary>
    AudioClip Clip { get; }

    /// <summary>
    /// Loads the music's sound.
    /// </summary>
    void Load(AudioManager audioManager);
}
