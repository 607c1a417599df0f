using UnityEngine;


/// <summary>
/// Provides aspect-ratio manipulation utility methods.
/// </summary>
// ReSharper disable once InconsistentNaming
public static class AspectRatioUtil
{
    /// <summary>
    /// Resizes the specified size to fit the specified rectangle dimensions, preserving aspect ratio.
    /// </summary>
    /// <param name="size">The size.</param>
    /// <param name="target">The target size.</param>
    /// <returns></returns>
    public static Vector2 Resize(Vector2 size, Vector2 target)
    {
        return Resize(size.x, size.y, target.x, target.y);
    }

    /// <summary>
    /// Resizes the specified size to fit the specified rectangle dimensions, preserving aspect ratio.
    /// </summary>
    /// <param name="width">The width.</param>
    /// <param name="height">The height.</param>
    /// <param name="targetWidth">Width of the target.</param>
    /// <param name="targetHeight">Height of the target.</param>
    /// <returns></returns>
    public static Vector2 Resize(float width, float height, float targetWidth, float targetHeight)
    {
        // Fit to the target height first. Fall back to the target width only if the scaled width
        // overflows. Example: 1600x900 into 800x600 gives a factor of 0.667 and a width of 1067,
        // which is over 800, so the result becomes 800x450. Height and width must be nonzero.
        float resizedHeight = targetHeight;
        float factor = resizedHeight / height;
        float resizedWidth = width * factor;
        if (resizedWidth > targetWidth)
        {
            resizedWidth = targetWidth;
            factor = resizedWidth / width;
            resizedHeight = height * factor;
        }

        return new Vector2(resizedWidth, resizedHeight);
    }
}
