using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Drives the player program as a user does, in a save folder of the tests' own.
/// </summary>
internal static class Play
{
    static Play()
    {
        string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
        Directory.CreateDirectory(folder);
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", folder);
    }

    /// <summary>
    /// Starts afresh: no saved progress, the tutorial seen, the default controls.
    /// </summary>
    public static void Reset()
    {
        GameState gameState = GameState.Instance;
        gameState.LevelsCompleted.Clear();
        gameState.TutorialDisplayed = true;
        gameState.AlternateControlScheme = false;
        gameState.Save();
        GameScene.IsPausedForOffScreen = false;
        Time.timeScale = 1.0f;
        LevelSelectScene.LevelSelectData = null;
        Input.keysDown.Clear();
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Player.Execute(command);
        }
    }

    public static T Find<T>() where T : Component
    {
        return GameObject.All.Where(g => g.active).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public static bool IsActive(string name)
    {
        return GameObject.All.Any(g => g.active && g.name == name);
    }

    /// <summary>
    /// Opens the Game scene on the level and waits until play starts.
    /// </summary>
    public static GameScene Game(ILevelDefinition level, GameMode mode = GameMode.Normal)
    {
        GameScene.SetNextGame(level == null ? null : new GameDefinition { Mode = mode, Level = level });
        Player.Open("Game");
        Run("wait 1");
        return Find<GameScene>();
    }

    public static void Click(int x, int y)
    {
        Vector2 position = Find<LevelPlayer>().GetScreenPosition(x, y);
        Run(string.Format("click {0} {1}", position.x, position.y));
    }

    /// <summary>
    /// Places the piece of the slot on the cell with the default controls.
    /// </summary>
    public static void Place(int slot, int x, int y)
    {
        Run("key Alpha" + (slot + 1));
        Click(x, y);
    }
}
