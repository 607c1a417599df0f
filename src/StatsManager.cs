using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Counts the levels completed in this session in each mode, and logs each completion.
/// </summary>
public static class StatsManager
{
    private static readonly Dictionary<GameMode, int> _levelsCompleted = new Dictionary<GameMode, int>();

    /// <summary>
    /// Records that the game's level was completed.
    /// </summary>
    public static void LevelCompleted(GameDefinition game)
    {
        int count;
        _levelsCompleted.TryGetValue(game.Mode, out count);
        _levelsCompleted[game.Mode] = ++count;
        Debug.Log(string.Format("Level {0} completed ({1} {2} level(s) this session).", game.Level.Id, count, game.Mode));
    }
}
