/// <summary>
/// Plays a piece of music through the audio player.
/// </summary>
public class MusicPlayer
{
    public static readonly MusicPlayer Instance = new MusicPlayer();

    /// <summary>
    /// Gets the music playing, or null.
    /// </summary>
    public IMusic Current { get; private set; }

    public void Play(IMusic music)
    {
        Current = music;
        AudioPlayer.Instance.PlayMusic(music.Clip);
    }

    public void Stop()
    {
        Current = null;
        AudioPlayer.Instance.StopMusic();
    }
}
