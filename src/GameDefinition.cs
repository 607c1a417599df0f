/// <summary>
/// A level to play and the set it was chosen from.
/// </summary>
public class GameDefinition
{
    public GameMode Mode { get; set; }
    public ILevelDefinition Level { get; set; }
}

/// <summary>
/// The level sets.
/// </summary>
public enum GameMode
{
    Normal,
    Bonus,
    SteamLocal,
    SteamWorkshop
}
