using UnityEngine;


/// <summary>
/// The panel shown when a level is completed; continue returns to the level select.
/// </summary>
public class LevelCompletePanel : MonoBehaviour
{
    public GameScene GameScene;

    public void Show()
    {
        GameScene.IsModalWindowOpen = true;
        gameObject.SetActiveRecursively(true);
    }

    private void ContinueClicked()
    {
        gameObject.SetActiveRecursively(false);
        GameScene.StartCoroutine(GameScene.ReturnToLevelSelect());
    }
}
