using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;


// ReSharper disable once CheckNamespace
/// <summary>
/// Represents the main scene that the game is played on.
/// </summary>
public class GameScene : MonoBehaviour
{
    /// <summary>
    /// Static, so the value survives the scene load started from LevelSelectScene.
    /// </summary>
    private static GameDefinition _nextGame;
    /// <summary>
    /// Static, so the pause state outlives scene changes until it is cleared.
    /// </summary>
    private static bool _isPausedForOffScreen = false;
    
    /// <summary>
    /// The underlying level player.
    /// </summary>
    public LevelPlayer LevelPlayer;

    /// <summary>
    /// The level complete panel.
    /// </summary>
    public LevelCompletePanel LevelCompletePanel;

    /// <summary>
    /// The sprite manager used to display static sprites.
    /// </summary>
    public OTSpriteBatch StaticSpriteBatch;

    /// <summary>
    /// The noise square effect.
    /// </summary>
    public NoiseSquareEffect NoiseSquareEffect;

    /// <summary>
    /// The loading UI root.
    /// </summary>
    public GameObject LoadingUIRoot;

    /// <summary>
    /// The side panel of pieces.
    /// </summary>
    public SidePanel SidePanel;

    /// <summary>
    /// The pause menu.
    /// </summary>
    public PauseMenuPanel PauseMenuPanel;

    /// <summary>
    /// The tutorial controller.
    /// </summary>
    public TutorialController TutorialController;

    /// <summary>
    /// The local level game controller.
    /// </summary>
    public LocalLevelGameController LocalLevelGameController;


    private IList<ILevelDefinition> _levelDefinitions;

    private Vector3? _lastMousePosition;

    /// <summary>
    /// Sets the next level to play in the scene.
    /// </summary>
    /// <param name="game">The game.</param>
    public static void SetNextGame(GameDefinition game)
    {
        _nextGame = game;
    }

    /// <summary>
    /// Gets / sets a value indicating whether the game is paused for off-screen timing.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance is paused; otherwise, <c>false</c>.
    /// </value>
    public static bool IsPausedForOffScreen
    {
        get
        {
            return _isPausedForOffScreen;
        }
        set
        {
            if (value)
            {
                // Zero timeScale stops scaled time, and zero pitch silences the audio player.
                // Rumble is stopped outright and is not restarted on resume.
                Time.timeScale = 0.0f;
                AudioPlayer.Instance.Pitch = 0.0f;
                RumbleManager.Instance.Stop();
                _isPausedForOffScreen = true;
            }
            else
            {
                Time.timeScale = 1.0f;
                AudioPlayer.Instance.Pitch = 1.0f;
                _isPausedForOffScreen = false;
            }
        }
    }

    /// <summary>
    /// Gets the current game mode.
    /// </summary>
    public GameDefinition CurrentGame { get; private set; }

    /// <summary>
    /// Gets / sets a value indicating whether a modal window is open.
    /// </summary>
    /// <value>
    ///   <c>true</c> if a modal window is open; otherwise, <c>false</c>.
    /// </value>
    public bool IsModalWindowOpen { get; set; }

    /// <summary>
    /// Gets / sets a value indicating whether control is locked.
    /// </summary>
    /// <value>
    ///   <c>true</c> if control is locked; otherwise, <c>false</c>.
    /// </value>
    public bool ControlLocked { get; set; }

    private void Awake()
    {
        LoadingUIRoot.SetActiveRecursively(true);
    }

    private IEnumerator Start()
    {
        // Initialize the scene.
        yield return StartCoroutine(Load());

        // Fade from fade-to-black transition.
        ScreenFade screenFade = ScreenFade.Instance;
        screenFade.FadeFromBlack();

        // Wait for scene to initialize.
        yield return StartCoroutine(screenFade.WaitForFade());

        // The local controller is initialized only for SteamLocal games, after the fade and before
        // music and play start.
        if (CurrentGame.Mode == GameMode.SteamLocal)
        {
            yield return StartCoroutine(LocalLevelGameController.Initialize());
        }

        // Start music.
        MusicPlayer.Instance.Play(CurrentGame.Level.Music);

        // Start playing the game.
        LevelPlayer.Play();
    }

    private IEnumerator Load()
    {
        while (!ResourceManager.Ready)
        {
            yield return null;
        }

        yield return StartCoroutine(ResourceManager.Instance.StartScene());

        yield return StartCoroutine(OrthelloManager.Instance.EnableOrthello());

        // Needs to be done after orthello initialization.
        StaticSpriteBatch.gameObject.active = true;
        // One frame passes so the newly activated sprite batch runs its startup before the level
        // player is enabled.
        yield return null;

        // Needs to be done after orthello initialization.
        LevelPlayer.gameObject.active = true;
        yield return null;

        // Fallback used when the scene is opened without a game set first.
        if (_nextGame == null)
        {
            _nextGame = new GameDefinition()
                {
                    Mode = GameMode.Bonus,
                    Level = new BLevel08()
                };
        }

        // The chosen game stays in _nextGame, so reloading this scene replays the same game.
        CurrentGame = _nextGame;

        LevelSelectData levelSelectData = LevelSelectScene.LevelSelectData ?? LevelSelectData.MainLevelSelect;
        // This writes into the shared level select data, so the value persists once the scene
        // changes.
        levelSelectData.LastPlayedLevel = CurrentGame.Level.Id;

        NoiseSquareEffect.Initialize(CurrentGame.Level.BgColor, CurrentGame.Level.EffectColors);
        
        MouseCursor.CursorColor = CurrentGame.Level.BgColor;

        // Load sounds.
        AudioManager audioManager = AudioManager.Get("Game");
        CurrentGame.Level.Load(audioManager);

        // Create level model.
        Level level = CurrentGame.Level.CreateLevel();

        // Unload raw MP3s and Art Pencils used for sounds.
        audioManager.LoadAndUnload();

        LevelPlayer.Initialize(this, level);
        yield return StartCoroutine(LocalLevelGameController.Load(this));
        yield return null;

        // This hides the loading UI that Awake turned on, only after everything has loaded.
        LoadingUIRoot.SetActiveRecursively(false);
    }

    private IEnumerator Unload()
    {
        // Stop level.
        LevelPlayer.Stop();

        // Runs after the level stops, undoing the Orthello setup done in Load.
        yield return StartCoroutine(OrthelloManager.Instance.DisableOrthello());
    }

    /// <summary>
    /// End the level.
    /// </summary>
    public IEnumerator End()
    {
        // Fade from scene to black.
        ScreenFade screenFade = ScreenFade.Instance;
        screenFade.FadeToBlack();

        // Fade out the music.
        AudioPlayer.Instance.FadeOut();

        // Wait for fade transition to complete.
        yield return StartCoroutine(screenFade.WaitForFade());

        // Unload happens only after the screen is fully black.
        yield return StartCoroutine(Unload());
    }

    private void Update()
    {
        // Input is read only during play, with no modal open and not paused off-screen. The
        // else-if chains allow one action per frame, with pause taking priority.
        if (LevelPlayer.IsPlaying && !IsModalWindowOpen && !IsPausedForOffScreen) // Is playing and a modal is not open
        {
            if (AndroidUtil.IsAndroid)
            {
                // On Android the back button resets the level and the menu button pauses.
                if (AndroidUtil.BackButtonPressed)
                {
                    SidePanel.ResetClicked();
                }
                else if (AndroidUtil.MenuButtonPressed)
                {
                    PauseMenuPanel.Show();
                }
            }
            else
            {
                // Check for ESC key for the pause menu.
                if(Input.GetKeyDown(KeyCode.Escape) || ControllerManager.GetPauseButtonPressed())
                {
                    PauseMenuPanel.Show();
                }
                else if (Input.GetKeyDown(KeyCode.R) || ControllerManager.GetResetButtonPressed())
                {
                    SidePanel.ResetClicked();
                }
                // Check for 1-5 keys for pieces.
                else if (Input.GetKeyDown(KeyCode.Alpha1))
                {
                    SidePanel.SimulatePiecePress(0);
                }
                else if (Input.GetKeyDown(KeyCode.Alpha2))
                {
                    SidePanel.SimulatePiecePress(1);
                }
                else if (Input.GetKeyDown(KeyCode.Alpha3))
                {
                    SidePanel.SimulatePiecePress(2);
                }
                else if (Input.GetKeyDown(KeyCode.Alpha4))
                {
                    SidePanel.SimulatePiecePress(3);
                }
                else if (Input.GetKeyDown(KeyCode.Alpha5))
                {
                    SidePanel.SimulatePiecePress(4);
                }
                else if (ControllerManager.GetPreviousButtonPressed())
                {
                    SidePanel.SimulatePreviousPiecePress();
                }
                else if (ControllerManager.GetNextButtonPressed())
                {
                    SidePanel.SimulateNextPiecePress();
                }
            }
        }
    }

    // Pauses the game when the application is paused.
    private void OnApplicationPause()
    {
        // The pause menu opens only while a level is playing and no modal is already open.
        if (LevelPlayer.IsPlaying && !IsModalWindowOpen)
        {
            PauseMenuPanel.Show();
        }
    }

    /// <summary>
    /// Signals that the game has been completed.
    /// </summary>
    public void LevelComplete()
    {
        // Record the level as completed.
        if (CurrentGame.Mode == GameMode.Normal ||
            CurrentGame.Mode == GameMode.Bonus ||
            CurrentGame.Mode == GameMode.SteamWorkshop)
        {
            GameState gameState = GameState.Instance;
            // A completion is recorded and saved only the first time. SteamLocal levels are never
            // recorded here.
            if (!gameState.LevelsCompleted.Contains(CurrentGame.Level.Id))
            {
                gameState.LevelsCompleted.Add(CurrentGame.Level.Id);
                gameState.Save();
            }
        }

        StatsManager.LevelCompleted(CurrentGame);

        MusicPlayer.Instance.Stop();
        SidePanel.Hide();

        LevelSelectData levelSelectData = LevelSelectScene.LevelSelectData;
        if (levelSelectData != null &&
            levelSelectData.GoToGameComplete &&
            CurrentGame.Level.Id == levelSelectData.LastLevelId)
        {
            // Marking a modal as open stops Update from reading input during the long fade.
            IsModalWindowOpen = true;
            StartCoroutine(GameComplete());
        }
        else
        {
            LevelCompletePanel.Show();
        }

        // The local controller is notified after the completion panel or the game-complete
        // sequence has started.
        if (CurrentGame.Mode == GameMode.SteamLocal)
        {
            LocalLevelGameController.LevelCompleted();
        }
    }

    /// <summary>
    /// Initiates a return to the level select scene.
    /// </summary>
    public IEnumerator ReturnToLevelSelect()
    {
        // End level.
        yield return StartCoroutine(End());

        // Return to the level select scene that matches the game mode.
        if (CurrentGame.Mode == GameMode.SteamLocal)
        {
            Application.LoadLevel("LocalLevelSelect");
        }
        else if (CurrentGame.Mode == GameMode.SteamWorkshop)
        {
            Application.LoadLevel("WorkshopLevelSelect");
        }
        else
        {
            Application.LoadLevel("LevelSelect");
        }
    }

    private IEnumerator GameComplete()
    {
        // Fade to white.
        ScreenFade screenFade = ScreenFade.Instance;
        // A 5 s fade to white. GameCompleteScene begins by fading from white.
        screenFade.FadeTo(Color.white, 5.0f);

        // Wait for fade transition to complete.
        yield return StartCoroutine(screenFade.WaitForFade());

        yield return StartCoroutine(Unload());

        Application.LoadLevel("GameComplete");
    }
}
