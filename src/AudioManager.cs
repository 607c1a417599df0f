using System.Collections.Generic;
using System.Linq;
using UnityEngine;


/// <summary>
/// The sounds of one part of the game, loaded by name; those not asked for again are unloaded.
/// </summary>
public class AudioManager
{
    private static readonly Dictionary<string, AudioManager> _managers = new Dictionary<string, AudioManager>();

    private readonly Dictionary<string, AudioClip> _clips = new Dictionary<string, AudioClip>();
    private readonly HashSet<string> _used = new HashSet<string>();

    /// <summary>
    /// Gets the audio manager of that name.
    /// </summary>
    public static AudioManager Get(string name)
    {
        AudioManager manager;
        if (!_managers.TryGetValue(name, out manager))
        {
            manager = _managers[name] = new AudioManager();
        }
        return manager;
    }

    /// <summary>
    /// Gets a sound, loading it first if need be. The sounds are blank placeholders with their name.
    /// </summary>
    public AudioClip Load(string clipName)
    {
        _used.Add(clipName);
        AudioClip clip;
        if (!_clips.TryGetValue(clipName, out clip))
        {
            clip = _clips[clipName] = new AudioClip(clipName);
        }
        return clip;
    }

    /// <summary>
    /// Unloads every sound not loaded since the last call.
    /// </summary>
    public void LoadAndUnload()
    {
        foreach (string clipName in _clips.Keys.Except(_used).ToList())
        {
            _clips.Remove(clipName);
        }
        _used.Clear();
    }
}
