using UnityEngine;


/// <summary>
/// The coloured noise square behind a scene.
/// </summary>
public class NoiseSquareEffect : MonoBehaviour
{
    /// <summary>
    /// The frame around the square, in the background colour.
    /// </summary>
    public UIWidget FrameSprite;

    /// <summary>
    /// The noise, tinted from its four corners.
    /// </summary>
    public GradientSprite NoiseSprite;

    /// <summary>
    /// Initializes the effect with a level's colours: the background and the four corners.
    /// </summary>
    public void Initialize(Color bgColor, Color[] effectColors)
    {
        Initialize(bgColor, UnityUtil.ApplyColorAlpha(Color.black, 0.5f),
                   effectColors[0], effectColors[1], effectColors[2], effectColors[3]);
    }

    /// <summary>
    /// Initializes the effect with the background, the noise's own colour and its corners.
    /// </summary>
    public void Initialize(Color bgColor, Color effectBgColor, Color topLeft, Color topRight, Color bottomLeft, Color bottomRight)
    {
        FrameSprite.color = bgColor;
        NoiseSprite.color = effectBgColor;
        NoiseSprite.topLeftColor = topLeft;
        NoiseSprite.topRightColor = topRight;
        NoiseSprite.bottomLeftColor = bottomLeft;
        NoiseSprite.bottomRightColor = bottomRight;
    }
}
