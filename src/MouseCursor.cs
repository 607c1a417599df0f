using UnityEngine;


/// <summary>
/// The game's mouse cursor.
/// </summary>
public static class MouseCursor
{
    /// <summary>
    /// Gets / sets the cursor's colour, which each scene sets to stand out from its background.
    /// </summary>
    public static Color CursorColor { get; set; }
}
