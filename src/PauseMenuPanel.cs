using UnityEngine;


/// <summary>
/// The pause menu: a modal that stops the game's time until it is resumed.
/// </summary>
public class PauseMenuPanel : MonoBehaviour
{
    public GameScene GameScene;

    /// <summary>
    /// Opens the menu as a modal and pauses time and sound.
    /// </summary>
    public void Show()
    {
        GameScene.IsModalWindowOpen = true;
        Time.timeScale = 0.0f;
        AudioPlayer.Instance.Pitch = 0.0f;
        gameObject.SetActiveRecursively(true);
    }

    private void ResumeClicked()
    {
        gameObject.SetActiveRecursively(false);
        Time.timeScale = 1.0f;
        AudioPlayer.Instance.Pitch = 1.0f;
        GameScene.IsModalWindowOpen = false;
    }

    private void QuitClicked()
    {
        gameObject.SetActiveRecursively(false);
        GameScene.StartCoroutine(GameScene.ReturnToLevelSelect());
    }
}
