using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;


/// <summary>
/// The player's saved progress and settings, kept in an XML file under the persistent data path.
/// </summary>
public class GameState
{
    private const string FILE_NAME = "GameState.xml";

    private static readonly XmlSerializer _serializer = new XmlSerializer(typeof(GameState));
    private static GameState _instance;

    public GameState()
    {
        LevelsCompleted = new List<string>();
    }

    /// <summary>
    /// Gets the game state, read from its file on first use.
    /// </summary>
    public static GameState Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameState();
                if (File.Exists(FilePath))
                {
                    using (FileStream stream = File.OpenRead(FilePath))
                    {
                        _instance = (GameState)_serializer.Deserialize(stream);
                    }
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// The ids of the levels completed.
    /// </summary>
    public List<string> LevelsCompleted { get; set; }

    public bool TutorialDisplayed { get; set; }

    /// <summary>
    /// True if a cell is selected before its piece; false if a piece is picked before its cell.
    /// </summary>
    public bool AlternateControlScheme { get; set; }

    public static string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, FILE_NAME); }
    }

    /// <summary>
    /// Writes the game state to its file.
    /// </summary>
    public void Save()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        using (FileStream stream = File.Create(FilePath))
        {
            _serializer.Serialize(stream, this);
        }
    }
}
