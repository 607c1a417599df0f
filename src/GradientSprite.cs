using UnityEngine;


/// <summary>
/// A sprite whose tint blends between a colour at each corner.
/// </summary>
public class GradientSprite : UIWidget
{
    public Color topLeftColor = Color.white;
    public Color topRightColor = Color.white;
    public Color bottomLeftColor = Color.white;
    public Color bottomRightColor = Color.white;
}
