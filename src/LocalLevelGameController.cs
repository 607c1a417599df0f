using System.Collections;
using UnityEngine;

/// <summary>
/// The game scene's part for local levels: completing one records that it was beaten, in its file.
/// </summary>
public class LocalLevelGameController : MonoBehaviour
{
    private GameScene _gameScene;

    public IEnumerator Load(GameScene gameScene)
    {
        _gameScene = gameScene;
        yield break;
    }

    /// <summary>
    /// Starts a local level's play.
    /// </summary>
    public IEnumerator Initialize()
    {
        Debug.Log("Playing the local level " + ((LocalLevelDefinition)_gameScene.CurrentGame.Level).FilePath);
        yield break;
    }

    public void LevelCompleted()
    {
        LocalLevelDefinition level = (LocalLevelDefinition)_gameScene.CurrentGame.Level;
        level.Beaten = true;
        level.Save();
    }
}
