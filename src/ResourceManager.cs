using System.Collections;
using UnityEngine;


/// <summary>
/// Loads what every scene shares, once, on an object that outlives scene loads.
/// </summary>
public class ResourceManager : MonoBehaviour
{
    private static ResourceManager _instance;
    private bool _ready;

    /// <summary>
    /// Gets the resource manager, which starts loading when first asked for.
    /// </summary>
    public static ResourceManager Instance
    {
        get { return UnityUtil.GetManager(ref _instance); }
    }

    /// <summary>
    /// Gets a value indicating whether the shared resources are loaded.
    /// </summary>
    public static bool Ready
    {
        get { return Instance._ready; }
    }

    private IEnumerator Start()
    {
        // The saved state, the managers and the virtual mouse that turns pad input into clicks.
        GameState gameState = GameState.Instance;
        yield return null;
        AudioPlayer audioPlayer = AudioPlayer.Instance;
        RumbleManager rumbleManager = RumbleManager.Instance;
        OrthelloManager orthelloManager = OrthelloManager.Instance;
        gameObject.AddComponent<VirtualMouse>();
        yield return null;
        _ready = true;
    }

    /// <summary>
    /// Prepares a scene that starts: sound may have been left paused by the scene before.
    /// </summary>
    public IEnumerator StartScene()
    {
        AudioPlayer.Instance.Pitch = 1.0f;
        yield return null;
    }
}
