using System.Collections.Generic;
using System.Linq;


/// <summary>
/// A set of levels to choose from, in tiers, and where its completion leads.
/// </summary>
public class LevelSelectData
{
    /// <summary>
    /// The main levels; completing the last one leads to the game complete scene.
    /// </summary>
    public static readonly LevelSelectData MainLevelSelect =
        new LevelSelectData(GameMode.Normal, new CLevel01(), new CLevel02()) { GoToGameComplete = true, LastLevelId = "c02" };

    public static readonly LevelSelectData BonusLevelSelect = new LevelSelectData(GameMode.Bonus, new BLevel08());

    /// <summary>
    /// Makes a set of one level a tier.
    /// </summary>
    public LevelSelectData(GameMode gameMode, params ILevelDefinition[] levels)
    {
        GameMode = gameMode;
        LevelGraphNodesByTier = levels.Select(l => new List<LevelGraphNode> { new LevelGraphNode { LevelDefinition = l } }).ToList();
    }

    public GameMode GameMode { get; private set; }

    /// <summary>
    /// Gets / sets the id of the level played last from this set.
    /// </summary>
    public string LastPlayedLevel { get; set; }

    public bool GoToGameComplete { get; private set; }
    public string LastLevelId { get; private set; }
    public List<List<LevelGraphNode>> LevelGraphNodesByTier { get; private set; }

    public int LevelCount
    {
        get { return LevelGraphNodesByTier.Sum(t => t.Count); }
    }
}

/// <summary>
/// A level's place in the level select.
/// </summary>
public class LevelGraphNode
{
    public ILevelDefinition LevelDefinition { get; set; }
}
