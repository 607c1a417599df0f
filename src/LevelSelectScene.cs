using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;


// ReSharper disable once CheckNamespace
/// <summary>
/// Represents the title / level select scene.
/// </summary>
public class LevelSelectScene : MonoBehaviour
{
    private const string AUDIO_MANAGER_NAME = "LevelSelect";

    /// <summary>
    /// Represents the state of the scene.
    /// </summary>
    private enum State
    {
        Transitioning,
        Default
    }

    /// <summary>
    /// The state.
    /// </summary>
    private State _state;

    /// <summary>
    /// The game's music.
    /// </summary>
    private IMusic _music;

    /// <summary>
    /// The level that was selected to be played.
    /// </summary>
    private ILevelDefinition _selectedLevel;

    /// <summary>
    /// Flag to indicate whether the game is currently loading a level.
    /// </summary>
    private bool _loadingLevel;

    /// <summary>
    /// Gets / sets the saved level select data between scenes.
    /// Setting this to null will result in the MainLevelSelect data being used.
    /// </summary>
    public static LevelSelectData LevelSelectData { get; set; }

    /// <summary>
    /// The loading UI root.
    /// </summary>
    public GameObject LoadingUIRoot;

    /// <summary>
    /// The level select panel.
    /// </summary>
    public LevelSelectPanel LevelSelectPanel;

    /// <summary>
    /// The workshop level selection controller.
    /// </summary>
    public WorkshopLevelSelectController WorkshopLevelSelectController;

    /// <summary>
    /// The local level selection controller.
    /// </summary>
    public LocalLevelSelectController LocalLevelSelectController;

    private void Awake()
    {
        // Start game locked down.
        _state = State.Transitioning;

        // This needs to be set here because other scenes that come before this scene
        // might use a value of zero for the time scale before transitioning to this
        // scene.
        Time.timeScale = 1.0f;

        LoadingUIRoot.SetActiveRecursively(false);

        // Null means the main set. After this line later scenes always see non-null data, so their
        // MainLevelSelect fallback is skipped once this scene has run.
        if (LevelSelectData == null)
        {
            LevelSelectData = global::LevelSelectData.MainLevelSelect;
        }
    }

    private IEnumerator Start()
    {
        yield return StartCoroutine(Load());

        // Fade from fade-to-black transition.
        ScreenFade screenFade = ScreenFade.Instance;
        screenFade.FadeFromBlack();

        // Wait for scene to initialize.
        yield return StartCoroutine(screenFade.WaitForFade());

        // Start ambient music.
        MusicPlayer.Instance.Play(_music);

        // Unlock start bits
        _state = State.Default;
    }

    private IEnumerator Load()
    {
        while (!ResourceManager.Ready)
        {
            yield return null;
        }

        MouseCursor.CursorColor = Color.black;

        yield return StartCoroutine(ResourceManager.Instance.StartScene());

        // Load the game's music.
        AudioManager audioManager = AudioManager.Get(AUDIO_MANAGER_NAME);
        _music = new GroovyMusic();
        _music.Load(audioManager);
        audioManager.LoadAndUnload();

        // Setup level select panel.
        this.LevelSelectPanel.Initialize();
        yield return null;
    }

    private void Update()
    {
        if (_state == State.Default)
        {
            // Clicks only store the level. The load starts here, once per selection, because the
            // state changes to Transitioning first.
            if (_selectedLevel != null)
            {
                // A level was selected. Load it.
                _state = State.Transitioning;
                StartCoroutine(LoadGame());
            }
            else
            {
                // Check for back button (android).
                if (AndroidUtil.BackButtonPressed)
                {
                    this.MainMenuClicked();
                }
            }
        }
    }

    /// <summary>
    /// End the scene.
    /// </summary>
    public IEnumerator End()
    {
        _state = State.Transitioning;

        // Fade from scene to black.
        ScreenFade screenFade = ScreenFade.Instance;
        screenFade.FadeToBlack();

        // Fade out the music.
        AudioPlayer.Instance.FadeOut();

        // Wait for fade transition to complete.
        yield return StartCoroutine(screenFade.WaitForFade());
    }

    /// <summary>
    /// Transtion to another scene.
    /// </summary>
    /// <param name="scene">The next scene.</param>
    public void GoToScene(string scene)
    {
        StartCoroutine(DoGoToScene(scene));
    }

    private IEnumerator DoGoToScene(string scene)
    {
        // Runs only from Default, so repeated requests during a transition are dropped.
        if (_state == State.Default)
        {
            _state = State.Transitioning;

            yield return StartCoroutine(End());

            Application.LoadLevel(scene);
        }
    }

    private void MainMenuClicked()
    {
        this.GoToScene("MainMenu");
    }

    /// <summary>
    /// Called when a level button is clicked.
    /// </summary>
    /// <param name="level">The selected level to load.</param>
    public void LevelButtonClicked(ILevelDefinition level)
    {
        if (_state == State.Default)
        {
            _selectedLevel = level;
        }
    }

    private IEnumerator LoadGame()
    {
        // Already Transitioning when called from Update. Setting it again keeps input locked
        // during the fade and the load.
        _state = State.Transitioning;
        yield return StartCoroutine(End());
        GameDefinition game = new GameDefinition()
        {
            Mode = LevelSelectData.GameMode,
            Level = _selectedLevel
        };

        // GameScene reads this static value in its Load.
        GameScene.SetNextGame(game);

        // The loading UI is shown only after the screen has faded to black. The async load is not
        // awaited.
        LoadingUIRoot.SetActiveRecursively(true);
        Application.LoadLevelAsync("Game");
    }
}
