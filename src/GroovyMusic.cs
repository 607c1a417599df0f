/// <summary>
/// The groovy music of the level select and of most levels.
/// </summary>
public class GroovyMusic : LoopedMusic
{
    public GroovyMusic() : base("Groovy")
    {
    }
}
