// Stand-in for the Unity engine's camera and audio: nothing is drawn or heard, what plays is recorded.
namespace UnityEngine
{
    public enum CameraClearFlags
    {
        SolidColor,
        Depth
    }

    /// <summary>
    /// An orthographic camera on the world's origin, one world unit a pixel.
    /// </summary>
    public sealed class Camera : Behaviour
    {
        public CameraClearFlags clearFlags;
        public Color backgroundColor;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return new Vector3(position.x + Screen.width / 2.0f, position.y + Screen.height / 2.0f, position.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return new Vector3(position.x - Screen.width / 2.0f, position.y - Screen.height / 2.0f, position.z);
        }
    }

    /// <summary>
    /// A blank placeholder sound with its name.
    /// </summary>
    public sealed class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1.0f;
        public float volume = 1.0f;
        public bool loop;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
