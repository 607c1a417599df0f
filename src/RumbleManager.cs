using InControl;
using UnityEngine;


/// <summary>
/// Vibrates the active gamepad for a while.
/// </summary>
public class RumbleManager : MonoBehaviour
{
    private static RumbleManager _instance;

    /// <summary>
    /// The real time at which the current rumble stops, or null when none runs.
    /// </summary>
    private float? _stopTime;

    /// <summary>
    /// Gets the rumble manager.
    /// </summary>
    public static RumbleManager Instance
    {
        get { return UnityUtil.GetManager(ref _instance); }
    }

    /// <summary>
    /// Vibrates the motors at the given strengths for the given seconds.
    /// </summary>
    public void Rumble(float left, float right, float duration)
    {
        InputManager.ActiveDevice.Vibrate(left, right);
        _stopTime = Time.realtimeSinceStartup + duration;
    }

    /// <summary>
    /// Stops the rumble at once.
    /// </summary>
    public void Stop()
    {
        InputManager.ActiveDevice.Vibrate(0.0f, 0.0f);
        _stopTime = null;
    }

    private void Update()
    {
        if (Time.realtimeSinceStartup >= _stopTime)
        {
            Stop();
        }
    }
}
