using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Makes the level select's set from the local level files.
/// </summary>
public class LocalLevelSelectController : MonoBehaviour
{
    private void Awake()
    {
        string folder = LocalLevelDefinition.Folder;
        string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.xml") : new string[0];
        Array.Sort(files, StringComparer.Ordinal);
        LevelSelectScene.LevelSelectData = new LevelSelectData(GameMode.SteamLocal, files.Select(LocalLevelDefinition.Read).ToArray());
    }
}
