using System.Collections.Generic;
using System.Linq;
using UnityEngine;


/// <summary>
/// The level select's buttons: one a level of the current set, the completed ones marked.
/// </summary>
public class LevelSelectPanel : MonoBehaviour
{
    public LevelSelectScene LevelSelectScene;

    private readonly Dictionary<GameObject, ILevelDefinition> _levels = new Dictionary<GameObject, ILevelDefinition>();

    /// <summary>
    /// Makes a button for each level of LevelSelectScene.LevelSelectData.
    /// </summary>
    public void Initialize()
    {
        foreach (LevelGraphNode node in LevelSelectScene.LevelSelectData.LevelGraphNodesByTier.SelectMany(t => t))
        {
            ILevelDefinition level = node.LevelDefinition;
            GameObject button = new GameObject(level.Id);
            button.transform.parent = transform;
            button.AddComponent<UILabel>().text = level.Id + (IsCompleted(level) ? " (completed)" : "");
            UIButtonMessage message = button.AddComponent<UIButtonMessage>();
            message.target = gameObject;
            message.functionName = "LevelClicked";
            _levels[button] = level;
        }
    }

    private void LevelClicked(GameObject button)
    {
        LevelSelectScene.LevelButtonClicked(_levels[button]);
    }

    /// <summary>
    /// A local level records its completion in its own file; the others in the game state.
    /// </summary>
    private static bool IsCompleted(ILevelDefinition level)
    {
        LocalLevelDefinition localLevel = level as LocalLevelDefinition;
        return localLevel != null ? localLevel.Beaten : GameState.Instance.LevelsCompleted.Contains(level.Id);
    }
}
