using System.Collections;
using UnityEngine;


/// <summary>
/// Turns on and off the Orthello camera that shows the board.
/// </summary>
public class OrthelloManager : MonoBehaviour
{
    private static OrthelloManager _instance;

    /// <summary>
    /// Gets the Orthello manager.
    /// </summary>
    public static OrthelloManager Instance
    {
        get { return UnityUtil.GetManager(ref _instance); }
    }

    /// <summary>
    /// Gets the camera that shows the board, one world unit a pixel.
    /// </summary>
    public Camera OrthelloCamera { get; private set; }

    private void Awake()
    {
        OrthelloCamera = gameObject.AddComponent<Camera>();
        OrthelloCamera.enabled = false;
    }

    public IEnumerator EnableOrthello()
    {
        OrthelloCamera.enabled = true;
        yield return null;
    }

    public IEnumerator DisableOrthello()
    {
        OrthelloCamera.enabled = false;
        yield return null;
    }
}
