// Stand-in for the Unity engine's maths types: Vector2, Vector3, Color, Mathf and Random.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0.0f);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            // Unlike Unity, which clamps t to 0..1, this stub does not clamp t, so t = 2 from
            // (0,0,0) to (1,1,1) gives (2,2,2).
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public override string ToString()
        {
            return string.Format("({0:0.#}, {1:0.#}, {2:0.#})", x, y, z);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b) : this(r, g, b, 1.0f)
        {
        }

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white
        {
            get { return new Color(1.0f, 1.0f, 1.0f); }
        }

        public static Color black
        {
            get { return new Color(0.0f, 0.0f, 0.0f); }
        }

        public static Color Lerp(Color a, Color b, float t)
        {
            // t is not clamped here either, unlike Unity's Color.Lerp, which clamps it to 0..1.
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        public override string ToString()
        {
            return string.Format("RGBA({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", r, g, b, a);
        }
    }

    public static class Mathf
    {
        public static float Max(float a, float b)
        {
            return a > b ? a : b;
        }

        public static int Max(int a, int b)
        {
            return a > b ? a : b;
        }

        public static int Clamp(int value, int min, int max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static float Sign(float f)
        {
            return f >= 0.0f ? 1.0f : -1.0f;
        }

        public static int RoundToInt(float f)
        {
            return (int)System.Math.Round(f);
        }
    }

    /// <summary>
    /// Seeded once, so every run draws the same numbers.
    /// </summary>
    public static class Random
    {
        private static readonly System.Random _random = new System.Random(0);

        public static float Range(float min, float max)
        {
            // NextDouble stays below 1, so max itself is never drawn here, unlike Unity, whose
            // float Range includes max.
            return min + (float)_random.NextDouble() * (max - min);
        }
    }
}
