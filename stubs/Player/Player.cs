// Stand-in for the Unity player: opens the first scene, runs the frame loop and takes typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs the game from the console instead of a window. Main opens the scene named by the first
/// argument, or Apparition, at once, then reads commands line by line until quit or the end of
/// input. Execute turns each command into Input state that is held for one or two Engine.Frame
/// calls and then cleared. Show and ShowBoard print the live scene and the board as text, and
/// Symbol draws each tile as one character. A command with a missing or malformed argument prints
/// the error with the usage and keeps the loop going.
/// </summary>
internal static class Player
{
    private const string USAGE =
        "Commands: frames N | wait SECONDS | key NAME | click X Y | mouse X Y | press NAME | " +
        "joystick NAME | button N | axis N VALUE | pause | show | quit";

    private static void Main(string[] args)
    {
        Open(args.Length > 0 ? args[0] : "Apparition");
        Console.WriteLine(USAGE);
        string line;
        while ((line = Console.ReadLine()) != null && Execute(line))
        {
        }
    }

    /// <summary>
    /// Opens a scene at once, as opening it in the editor does.
    /// </summary>
    internal static void Open(string scene)
    {
        Application.LoadLevel(scene);
        // Unity builds a scene asked for by LoadLevel only at the end of a frame; calling
        // FinishLoad here builds it before the first command is read.
        Application.FinishLoad();
    }

    /// <summary>
    /// Runs one command; false once the player should quit.
    /// </summary>
    internal static bool Execute(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.Length == 0 ? "" : words[0])
            {
                case "":
                    break;
                case "frames":
                    Frames(int.Parse(words[1]));
                    break;
                case "wait":
                    Frames((int)Math.Round(Number(words[1]) / Engine.FRAME_TIME));
                    break;
                case "key":
                    Input.keysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                    Frames(1);
                    Input.keysDown.Clear();
                    break;
                case "mouse":
                    Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0.0f);
                    Frames(1);
                    break;
                case "click":
                    Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0.0f);
                    Input.mouseDown[0] = Input.mouseHeld[0] = true;
                    Frames(1);
                    Input.mouseDown[0] = Input.mouseHeld[0] = false;
                    Input.mouseUp[0] = true;
                    Frames(1);
                    Input.mouseUp[0] = false;
                    break;
                case "press":
                    Press(string.Join(" ", words.Skip(1)));
                    break;
                case "joystick":
                    Input.joystickNames = new[] { string.Join(" ", words.Skip(1)) };
                    Frames(1);
                    break;
                case "button":
                    Input.joystickButtons.Add(int.Parse(words[1]));
                    Frames(1);
                    Input.joystickButtons.Clear();
                    break;
                case "axis":
                    Input.joystickAxes[int.Parse(words[1])] = Number(words[2]);
                    Frames(1);
                    break;
                case "pause":
                    // The application loses the screen: the engine tells each active behaviour.
                    foreach (MonoBehaviour behaviour in Engine.Behaviours().Where(Engine.Runs))
                    {
                        Engine.Invoke(behaviour, "OnApplicationPause", true);
                    }
                    Frames(1);
                    break;
                case "show":
                    Show();
                    break;
                case "quit":
                    return false;
                default:
                    Console.WriteLine(USAGE);
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            Console.WriteLine(e.Message + " " + USAGE);
        }
        return true;
    }

    private static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    private static void Frames(int count)
    {
        for (int i = 0; i < count; ++i)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// Clicks the active button object of that name.
    /// </summary>
    private static void Press(string name)
    {
        GameObject button = GameObject.All.Find(g => g.active && g.name == name);
        if (button == null)
        {
            Console.WriteLine("No active object is named " + name + ".");
            return;
        }
        button.SendMessage("OnClick");
        Frames(1);
    }

    /// <summary>
    /// Prints the scene: every active widget, panel and button of it.
    /// </summary>
    private static void Show()
    {
        Console.WriteLine("scene {0}, frame {1}, {2:0.00} s, time scale {3}",
                          Application.loadedLevelName, Time.frameCount, Time.realtimeSinceStartup, Time.timeScale);
        foreach (GameObject gameObject in GameObject.All.Where(g => g.active && !g.keptOnLoad))
        {
            UILabel label = gameObject.GetComponent<UILabel>();
            UIPanel panel = gameObject.GetComponent<UIPanel>();
            bool button = gameObject.GetComponent<UIButtonMessage>() != null;
            if (label != null || panel != null || button)
            {
                Console.WriteLine("  {0}{1}{2}{3}{4}", gameObject.name, label != null ? ": \"" + label.text + "\"" : "",
                                  label != null && label.color.a < 1.0f ? string.Format(" (alpha {0:0.##})", label.color.a) : "",
                                  panel != null && !panel.enabled ? " (hidden)" : "", button ? " [press]" : "");
            }
        }
        AudioSource music = AudioPlayer.Instance.Music;
        Console.WriteLine("fade {0}; music {1}{2}, pitch {3}, volume {4:0.##}", ScreenFade.Instance.Color,
                          music.clip == null ? "none" : music.clip.name, music.isPlaying ? "" : " (stopped)", music.pitch, music.volume);
        LevelPlayer levelPlayer = GameObject.All.Select(g => g.GetComponent<LevelPlayer>()).FirstOrDefault(p => p != null && p.Level != null);
        if (levelPlayer != null)
        {
            ShowBoard(levelPlayer);
        }
    }

    /// <summary>
    /// Prints the board one character a cell, the particles as *, the preview path as + on floors.
    /// </summary>
    private static void ShowBoard(LevelPlayer levelPlayer)
    {
        Level level = levelPlayer.Level;
        Vector2 origin = levelPlayer.GetScreenPosition(0, 0);
        Console.WriteLine("{0} {1}x{2}: cell x=0,y=0 at screen {3},{4}; cells {5} pixels apart, x to the right, y down{6}",
                          level.LevelDefinition.Id, level.Width, level.Height, origin.x, origin.y, LevelPlayer.TILE_SIZE,
                          levelPlayer.IsPlaying ? "" : " (not playing)");
        for (int y = 0; y < level.Height; ++y)
        {
            char[] row = new char[level.Width];
            for (int x = 0; x < level.Width; ++x)
            {
                ITile tile = levelPlayer.AddedTiles[x, y] ?? level.Layers.Select(l => l.Tiles[x, y]).Last(t => t != null);
                row[x] = levelPlayer.Particles.Any(p => p.IsVisible && p.Row == x && p.Column == y) ? '*'
                       : tile is FloorTile && levelPlayer.PreviewPath.Contains(new IntVector2(x, y)) ? '+' : Symbol(tile);
            }
            Console.WriteLine("  y={0,-3}{1}", y, new string(row));
        }
        TutorialController tutorial = GameObject.All.Select(g => g.GetComponent<TutorialController>()).FirstOrDefault(t => t != null && t.enabled);
        if (tutorial != null && tutorial.ArrowContainer.active)
        {
            // The arrow sits in the tutorial's virtual screen, manualHeight units high.
            Vector3 arrow = tutorial.ArrowContainer.transform.localPosition;
            float scale = (float)Screen.height / tutorial.TutorialRoot.manualHeight;
            int x = (int)Math.Round((arrow.x * scale - origin.x) / LevelPlayer.TILE_SIZE);
            int y = (int)Math.Round((origin.y - arrow.y * scale) / LevelPlayer.TILE_SIZE);
            Console.WriteLine("  tutorial arrow at screen {0:0},{1:0}, {2}", arrow.x * scale, arrow.y * scale,
                              x >= 0 && y >= 0 && x < level.Width && y < level.Height ? "cell x=" + x + ",y=" + y : "beside the board");
        }
        Console.WriteLine("  coloured: " + string.Join(", ", level.Layers.SelectMany(l => l.Tiles.Cast<ITile>())
            .Concat(levelPlayer.AddedTiles.Cast<ITile>()).Where(t => t != null && t.TileData.Color != TileColor.White)
            .Select(t => string.Format("{0} {1},{2} {3}", Symbol(t), t.Displayer.Row, t.Displayer.Column, t.TileData.Color))));
    }

    private static char Symbol(ITile tile)
    {
        string[] animation = tile.Displayer.Animations.Length > 0 ? tile.Displayer.Animations[0] : null;
        if (tile is CannonTile)
        {
            return " ^>v<"[(int)tile.TileData.Direction];
        }
        if (tile is BreakableTile)
        {
            return ((BreakableTile)tile).Hits == 0 ? '.' : (char)('0' + ((BreakableTile)tile).Hits);
        }
        if (tile is SwitchGateTile)
        {
            return animation != null && animation.Last() == "staticopen" ? 'g' : 'G';
        }
        Dictionary<Type, char> symbols = new Dictionary<Type, char>
        {
            { typeof(WallTile), '#' }, { typeof(ExitTile), 'E' }, { typeof(ForwardReflectorTile), '/' },
            { typeof(HorizontalReflectorTile), '-' }, { typeof(VerticalReflectorTile), '|' }, { typeof(PortalTile), 'O' },
            { typeof(LaserTile), 'L' }, { typeof(SwitchTile), 'S' }
        };
        char symbol;
        return symbols.TryGetValue(tile.GetType(), out symbol) ? symbol : '.';
    }
}
