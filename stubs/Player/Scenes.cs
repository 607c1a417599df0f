// Stand-in for the Unity player's scene files: each scene is built in code, as its scene file would be.
using System;
using System.Collections.Generic;
using UnityEngine;

internal static class Scenes
{
    internal static readonly Dictionary<string, Action> Table = new Dictionary<string, Action>
    {
        { "Apparition", Apparition },
        { "MainMenu", MainMenu },
        { "LevelSelect", () => LevelSelect() },
        { "LocalLevelSelect", () => LevelSelect().LocalLevelSelectController = Make<LocalLevelSelectController>("LocalLevelSelectController") },
        { "WorkshopLevelSelect", () => LevelSelect().WorkshopLevelSelectController = Make<WorkshopLevelSelectController>("WorkshopLevelSelectController") },
        { "Game", Game },
        { "GameComplete", GameComplete }
    };

    private static T Make<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent == null ? null : parent.transform;
        gameObject.active = active;
        return gameObject.AddComponent<T>();
    }

    private static UILabel Label(string name, string text, GameObject parent = null, bool active = true)
    {
        UILabel label = Make<UILabel>(name, parent, active);
        label.text = text;
        return label;
    }

    /// <summary>
    /// A button whose click calls the function on the target.
    /// </summary>
    private static UILabel Button(string name, string text, Component target, string function, GameObject parent = null, bool active = true)
    {
        UILabel label = Label(name, text, parent, active);
        UIButtonMessage message = label.gameObject.AddComponent<UIButtonMessage>();
        message.target = target.gameObject;
        message.functionName = function;
        return label;
    }

    private static NoiseSquareEffect NoiseSquare()
    {
        NoiseSquareEffect effect = Make<NoiseSquareEffect>("NoiseSquare");
        effect.FrameSprite = Make<UIWidget>("Frame", effect.gameObject);
        effect.NoiseSprite = Make<GradientSprite>("Noise", effect.gameObject);
        return effect;
    }

    private static void Apparition()
    {
        ApparitionScene scene = Make<ApparitionScene>("ApparitionScene");
        scene.ApparitionLogoPanel = Label("Logo", "The studio's logo").gameObject.AddComponent<UIPanel>();
        scene.LoadingPanel = Label("LoadingPanel", "Loading...").gameObject.AddComponent<UIPanel>();
        scene.MainCamera = Make<Camera>("MainCamera");
        scene.NoiseSquareEffect = NoiseSquare();
    }

    private static void MainMenu()
    {
        MainMenuScene scene = Make<MainMenuScene>("MainMenuScene");
        Button("MainLevels", "Main levels", scene, "MainLevelsClicked");
        Button("BonusLevels", "Bonus levels", scene, "BonusLevelsClicked");
        Button("LocalLevels", "Local levels", scene, "LocalLevelsClicked");
        scene.ControlSchemeLabel = Button("ControlScheme", "", scene, "ControlSchemeClicked");
    }

    private static LevelSelectScene LevelSelect()
    {
        LevelSelectScene scene = Make<LevelSelectScene>("LevelSelectScene");
        scene.LoadingUIRoot = Label("Loading", "Loading...").gameObject;
        scene.LevelSelectPanel = Make<LevelSelectPanel>("LevelSelectPanel");
        scene.LevelSelectPanel.LevelSelectScene = scene;
        Button("MainMenu", "Main menu", scene, "MainMenuClicked");
        return scene;
    }

    private static void GameComplete()
    {
        GameCompleteScene scene = Make<GameCompleteScene>("GameCompleteScene");
        scene.Labels = new[]
        {
            Label("Message1", "Congratulations!"),
            Label("Message2", "You have played through the main levels."),
            scene.LevelsCompletedLabel = Label("LevelsCompleted", "You completed {0} of {1} levels.")
        };
        scene.WayToGoLabel = Label("WayToGo", "Every level completed. Way to go!");
        scene.CopyrightWidgets = new UIWidget[] { Label("Credits", "A game by its developers"), Label("MusicCredits", "Music by its composers") };
        scene.ThanksLabel = Label("Thanks", "Thanks for playing!");
        scene.SupernovaSprite = Make<UIWidget>("Supernova");
        scene.NoiseSquareEffect = NoiseSquare();
    }

    private static void Game()
    {
        GameScene scene = Make<GameScene>("GameScene");
        scene.LevelPlayer = Make<LevelPlayer>("LevelPlayer", null, false);
        scene.StaticSpriteBatch = Make<OTSpriteBatch>("StaticSpriteBatch", null, false);
        scene.NoiseSquareEffect = NoiseSquare();
        scene.LoadingUIRoot = Label("Loading", "Loading...").gameObject;
        scene.LocalLevelGameController = Make<LocalLevelGameController>("LocalLevelGameController");

        SidePanel sidePanel = scene.SidePanel = Make<SidePanel>("SidePanel");
        sidePanel.GameScene = scene;
        sidePanel.PieceSlots = new UILabel[5];
        for (int i = 0; i < 5; ++i)
        {
            sidePanel.PieceSlots[i] = Button("Piece" + (i + 1), "", sidePanel, "PieceClicked", sidePanel.gameObject);
        }
        Button("Reset", "Reset", sidePanel, "ResetClicked", sidePanel.gameObject);

        PauseMenuPanel pauseMenu = scene.PauseMenuPanel = Label("PauseMenu", "Paused", null, false).gameObject.AddComponent<PauseMenuPanel>();
        pauseMenu.GameScene = scene;
        Button("Resume", "Resume", pauseMenu, "ResumeClicked", pauseMenu.gameObject, false);
        Button("Quit", "Quit to the level select", pauseMenu, "QuitClicked", pauseMenu.gameObject, false);

        LevelCompletePanel complete = scene.LevelCompletePanel = Label("LevelComplete", "Level complete!", null, false).gameObject.AddComponent<LevelCompletePanel>();
        complete.GameScene = scene;
        Button("Continue", "Continue", complete, "ContinueClicked", complete.gameObject, false);

        TutorialController tutorial = scene.TutorialController = Make<TutorialController>("Tutorial");
        tutorial.GameScene = scene;
        tutorial.TutorialCamera = Make<Camera>("TutorialCamera");
        tutorial.TutorialRoot = Make<UIRoot>("TutorialRoot");
        tutorial.TutorialPanel = Make<UIPanel>("TutorialPanel", tutorial.TutorialRoot.gameObject);
        GameObject panel = tutorial.TutorialPanel.gameObject;
        tutorial.ArrowContainer = new GameObject("Arrow");
        tutorial.ArrowContainer.transform.parent = panel.transform;
        tutorial.ArrowContainer.active = false;
        tutorial.ArrowSprite = Make<UIWidget>("ArrowSprite", tutorial.ArrowContainer, false);
        Func<string, string, GameObject> step = (name, text) =>
        {
            GameObject stepObject = Label(name, text, panel, false).gameObject;
            Button("Proceed", "Continue", tutorial, "Proceed", stepObject, false);
            return stepObject;
        };
        tutorial.Step0 = step("Step0", "Welcome! Guide the particles to every exit.");
        tutorial.Step1 = step("Step1", "This cannon fires a particle every few moments.");
        tutorial.Step2 = step("Step2", "A particle that reaches this exit is home.");
        tutorial.Step3 = step("Step3", "Walls and other tiles stand in the way.");
        tutorial.Step4 = step("Step4", "Click this floor tile to select it.");
        tutorial.Step5 = step("Step5", "Now pick the reflector in the side panel: it lands on the tile.");
        tutorial.AltStep4 = step("AltStep4", "Your pieces wait in the side panel.");
        tutorial.AltStep5 = step("AltStep5", "Pick the reflector, then click this tile to place it.");
        tutorial.Step6 = step("Step6", "The reflector turns the particle towards the exit. Good luck!");
    }
}
