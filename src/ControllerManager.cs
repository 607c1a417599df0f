using InControl;


/// <summary>
/// Reads the game's buttons from the active gamepad.
/// </summary>
public static class ControllerManager
{
    /// <summary>
    /// Gets a value indicating whether the accept button went down this frame.
    /// </summary>
    public static bool GetAcceptButtonPressed()
    {
        return GetControl(InputControlType.Action1).WasPressed;
    }

    /// <summary>
    /// Gets a value indicating whether the accept button went up this frame.
    /// </summary>
    public static bool GetAcceptButtonReleased()
    {
        return GetControl(InputControlType.Action1).WasReleased;
    }

    /// <summary>
    /// Gets a value indicating whether the accept button is held.
    /// </summary>
    public static bool GetAcceptButtonHeld()
    {
        return GetControl(InputControlType.Action1).IsPressed;
    }

    /// <summary>
    /// Gets a value indicating whether the pause (Start) button went down this frame.
    /// </summary>
    public static bool GetPauseButtonPressed()
    {
        return GetControl(InputControlType.Start).WasPressed;
    }

    /// <summary>
    /// Gets a value indicating whether the reset (Select) button went down this frame.
    /// </summary>
    public static bool GetResetButtonPressed()
    {
        return GetControl(InputControlType.Select).WasPressed;
    }

    /// <summary>
    /// Gets a value indicating whether the previous piece (left bumper) button went down this frame.
    /// </summary>
    public static bool GetPreviousButtonPressed()
    {
        return GetControl(InputControlType.LeftBumper).WasPressed;
    }

    /// <summary>
    /// Gets a value indicating whether the next piece (right bumper) button went down this frame.
    /// </summary>
    public static bool GetNextButtonPressed()
    {
        return GetControl(InputControlType.RightBumper).WasPressed;
    }

    private static InputControl GetControl(InputControlType type)
    {
        return InputManager.ActiveDevice.GetControl(type);
    }
}
