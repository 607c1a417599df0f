using UnityEngine;


/// <summary>
/// Provides colour utility methods.
/// </summary>
public static class ColorUtil
{
    /// <summary>
    /// Makes an opaque colour from components from 0 to 255.
    /// </summary>
    public static Color FromRGB256(float r, float g, float b)
    {
        return new Color(r / 255.0f, g / 255.0f, b / 255.0f);
    }
}
