using UnityEngine;


/// <summary>
/// A colour of hue, saturation and brightness, each from 0 to 1.
/// </summary>
public struct HSBColor
{
    public float h;
    public float s;
    public float b;
    public float a;

    public HSBColor(float h, float s, float b)
    {
        this.h = h;
        this.s = s;
        this.b = b;
        a = 1.0f;
    }

    /// <summary>
    /// Converts to an RGB colour; a hue of 1 is red again.
    /// </summary>
    public Color ToColor()
    {
        float sector = h % 1.0f * 6.0f;
        int i = (int)sector;
        float f = sector - i;
        float p = b * (1.0f - s);
        float q = b * (1.0f - s * f);
        float t = b * (1.0f - s * (1.0f - f));
        switch (i)
        {
            case 0:
                return new Color(b, t, p, a);
            case 1:
                return new Color(q, b, p, a);
            case 2:
                return new Color(p, b, t, a);
            case 3:
                return new Color(p, q, b, a);
            case 4:
                return new Color(t, p, b, a);
            default:
                return new Color(b, p, q, a);
        }
    }
}
