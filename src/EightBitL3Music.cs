/// <summary>
/// The eight-bit music of the game complete scene and of some levels.
/// </summary>
public class EightBitL3Music : LoopedMusic
{
    public EightBitL3Music() : base("EightBitL3")
    {
    }
}
