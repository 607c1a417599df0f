using System.Collections;
using UnityEngine;


// ReSharper disable once CheckNamespace
/// <summary>
/// Represents the main menu scene: the way to each level set, and the control scheme switch.
/// </summary>
public class MainMenuScene : MonoBehaviour
{
    /// <summary>
    /// The label of the control scheme switch.
    /// </summary>
    public UILabel ControlSchemeLabel;

    /// <summary>
    /// True while the scene fades in or out, when the level set buttons do nothing.
    /// </summary>
    private bool _transitioning = true;

    private IEnumerator Start()
    {
        while (!ResourceManager.Ready)
        {
            yield return null;
        }

        yield return StartCoroutine(ResourceManager.Instance.StartScene());

        MouseCursor.CursorColor = Color.black;
        ShowControlScheme();

        // Fade from fade-to-black transition.
        ScreenFade screenFade = ScreenFade.Instance;
        screenFade.FadeFromBlack();
        yield return StartCoroutine(screenFade.WaitForFade());

        _transitioning = false;
    }

    private void MainLevelsClicked()
    {
        // Null selects the main set.
        GoToScene(null, "LevelSelect");
    }

    private void BonusLevelsClicked()
    {
        GoToScene(LevelSelectData.BonusLevelSelect, "LevelSelect");
    }

    private void LocalLevelsClicked()
    {
        // The scene's LocalLevelSelectController makes the set from the level files.
        GoToScene(null, "LocalLevelSelect");
    }

    private void ControlSchemeClicked()
    {
        GameState gameState = GameState.Instance;
        gameState.AlternateControlScheme = !gameState.AlternateControlScheme;
        gameState.Save();
        ShowControlScheme();
    }

    private void ShowControlScheme()
    {
        ControlSchemeLabel.text = GameState.Instance.AlternateControlScheme
                                      ? "Controls: select a tile, then pick a piece"
                                      : "Controls: pick a piece, then click a tile";
    }

    private void GoToScene(LevelSelectData levelSelectData, string scene)
    {
        if (!_transitioning)
        {
            _transitioning = true;
            LevelSelectScene.LevelSelectData = levelSelectData;
            StartCoroutine(End(scene));
        }
    }

    private IEnumerator End(string scene)
    {
        // Fade from scene to black.
        ScreenFade screenFade = ScreenFade.Instance;
        screenFade.FadeToBlack();
        yield return StartCoroutine(screenFade.WaitForFade());

        Application.LoadLevel(scene);
    }
}
