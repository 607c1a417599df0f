using UnityEngine;


/// <summary>
/// Provides the Android device buttons.
/// </summary>
public static class AndroidUtil
{
    /// <summary>
    /// Gets a value indicating whether the game runs on Android.
    /// </summary>
    public static bool IsAndroid
    {
        get { return Application.platform == RuntimePlatform.Android; }
    }

    /// <summary>
    /// Gets a value indicating whether the back button (Escape on Android) went down this frame.
    /// </summary>
    public static bool BackButtonPressed
    {
        get { return IsAndroid && Input.GetKeyDown(KeyCode.Escape); }
    }

    /// <summary>
    /// Gets a value indicating whether the menu button went down this frame.
    /// </summary>
    public static bool MenuButtonPressed
    {
        get { return IsAndroid && Input.GetKeyDown(KeyCode.Menu); }
    }
}
