/*
 * End-to-end tests that drive the built player through its scenes with the Play helpers and check
 * where it ends up. Scripted commands such as wait, press, click and key are run in order; results
 * are read from the loaded level name, the names of active objects, scene fields and the save
 * files. The constructor's Play.Reset runs before each test, so saved progress, controls, time
 * scale and the chosen level set start afresh. Some tests set shared static state, such as
 * LevelSelectScene.LevelSelectData or an environment variable, before opening a scene, because the
 * scene reads it when it loads.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Reaching and leaving levels through the scenes, as the player builds them.
/// </summary>
public class JourneyTests
{
    public JourneyTests()
    {
        Play.Reset();
    }

    [Fact]
    public void TheSplashShowsTheLogoThenTheLoadingEffectThenReachesTheMainMenu()
    {
        Player.Open("Apparition");
        // At 0.5 seconds the logo is up and the loading panel is not yet shown.
        Play.Run("wait 0.5");
        ApparitionScene scene = Play.Find<ApparitionScene>();
        Assert.True(scene.ApparitionLogoPanel.enabled && !scene.LoadingPanel.enabled);

        // By 1.7 seconds in total the logo has given way to the loading panel.
        Play.Run("wait 1.2");
        Assert.True(!scene.ApparitionLogoPanel.enabled && scene.LoadingPanel.enabled);
        // The corner colour is kept from before the click so the next assertion can show that the
        // click changed the noise effect.
        Color corner = scene.NoiseSquareEffect.NoiseSprite.topLeftColor;
        Play.Run("click 5 5");
        Assert.NotEqual(corner, scene.NoiseSquareEffect.NoiseSprite.topLeftColor);

        Play.Run("wait 1");
        // About 2.7 seconds after opening, the splash has handed over to the main menu.
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Theory]
    [InlineData("MainLevels", GameMode.Normal, "c01 c02")]
    [InlineData("BonusLevels", GameMode.Bonus, "b08")]
    public void EachMenuChoiceOpensItsSetWhoseButtonsStartTheGameInItsMode(string choice, GameMode mode, string ids)
    {
        Player.Open("MainMenu");
        // The waits let the menu appear and the level-select scene finish loading before anything
        // is checked.
        Play.Run("wait 1", "press " + choice, "wait 1.5");
        Assert.Equal("LevelSelect", Application.loadedLevelName);
        Assert.All(ids.Split(' '), id => Assert.True(Play.IsActive(id)));
        // The set holds exactly the listed levels, e.g. "c01 c02" gives a count of 2.
        Assert.Equal(ids.Split(' ').Length, LevelSelectScene.LevelSelectData.LevelCount);

        Play.Run("press " + ids.Split(' ')[0], "wait 3");
        GameScene game = Play.Find<GameScene>();
        Assert.Equal(mode, game.CurrentGame.Mode);
        Assert.Equal(ids.Split(' ')[0], game.CurrentGame.Level.Id);
    }

    [Fact]
    public void AndroidBackReturnsToTheMainMenu()
    {
        // The platform variable is cleared in the finally block, so later tests never see Android
        // even if an assertion fails.
        Environment.SetEnvironmentVariable("GAME_PLATFORM", "Android");
        try
        {
            Player.Open("LevelSelect");
            Play.Run("wait 1", "key Escape", "wait 1");
            Assert.Equal("MainMenu", Application.loadedLevelName);
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_PLATFORM", null);
        }
    }

    [Fact]
    public void QuittingFromThePauseMenuReturnsToTheLevelSelect()
    {
        // The game is opened directly rather than through the menu, so the level set is chosen
        // here; quitting returns to this set, which is why b08 is expected.
        LevelSelectScene.LevelSelectData = LevelSelectData.BonusLevelSelect;
        Play.Game(new BLevel08(), GameMode.Bonus);
        Play.Run("key Escape", "press Quit", "wait 1.5");
        Assert.Equal("LevelSelect", Application.loadedLevelName);
        Assert.True(Play.IsActive("b08"));
        // Quitting must leave time scale and audio pitch back at 1 even though the pause menu was
        // open.
        Assert.Equal(1.0f, Time.timeScale);
        Assert.Equal(1.0f, AudioPlayer.Instance.Pitch);
    }

    [Fact]
    public void ALocalLevelFileIsListedPlayedAndRecordedInItsFile()
    {
        Directory.CreateDirectory(LocalLevelDefinition.Folder);
        string file = Path.Combine(LocalLevelDefinition.Folder, "l01.xml");
        File.WriteAllText(file, "<Level><Id>l01</Id><Map><string>.E</string><string>./</string><string>^.</string></Map>" +
                                "<Pieces>ForwardReflector 1</Pieces></Level>");
        Player.Open("MainMenu");
        Play.Run("wait 1", "press LocalLevels", "wait 1.5", "press l01", "wait 4");
        Assert.Equal(GameMode.SteamLocal, Play.Find<GameScene>().CurrentGame.Mode);

        Play.Place(0, 0, 1);
        Play.Run("wait 2");
        Assert.True(Play.IsActive("LevelComplete"));
        // A local level records its completion in its own file and not in the saved progress.
        Assert.True(LocalLevelDefinition.Read(file).Beaten);
        Assert.Empty(GameState.Instance.LevelsCompleted);

        Play.Run("press Continue", "wait 1.5");
        Assert.Equal("LocalLevelSelect", Application.loadedLevelName);
        // Single also checks that the panel lists exactly one level.
        Assert.Equal("l01 (completed)", Play.Find<LevelSelectPanel>().transform.children.Single().gameObject.GetComponent<UILabel>().text);
        File.Delete(file);
    }

    [Theory]
    [InlineData(false, "You completed 1 of 2 levels.")]
    [InlineData(true, "You completed 2 of 2 levels.")]
    public void CompletingTheLastMainLevelPlaysTheGameCompleteSequenceThenTheMainMenu(bool perfect, string count)
    {
        // Marking c01 beforehand makes finishing c02 count 2 of 2.
        if (perfect)
        {
            GameState.Instance.LevelsCompleted.Add("c01");
        }
        LevelSelectScene.LevelSelectData = LevelSelectData.MainLevelSelect;
        Play.Game(new CLevel02());
        Play.Place(0, 2, 4);
        // Runs at most 20 × 60 = 1200 frames, stopping as soon as the GameComplete scene loads, so
        // a broken sequence fails instead of hanging.
        for (int frame = 0; frame < 20 * 60 && Application.loadedLevelName != "GameComplete"; ++frame)
        {
            Engine.Frame();
        }
        Play.Run("frames 5");
        GameCompleteScene scene = Play.Find<GameCompleteScene>();
        Assert.Equal(count, scene.LevelsCompletedLabel.text);
        Assert.Equal(perfect, Play.IsActive("WayToGo"));
        // Only the perfect run has four labels, with the WayToGo label third at index 2.
        Assert.Equal(perfect, scene.Labels.Length == 4 && scene.Labels[2] == scene.WayToGoLabel);

        // Each label's highest alpha seen over up to 2400 frames is kept, so the check after the
        // loop shows every label faded fully in at some point.
        float[] peaks = new float[scene.Labels.Length];
        for (int frame = 0; frame < 40 * 60 && Application.loadedLevelName == "GameComplete"; ++frame)
        {
            Engine.Frame();
            peaks = peaks.Select((peak, i) => Math.Max(peak, scene.Labels[i].color.a)).ToArray();
        }
        Assert.All(peaks, peak => Assert.True(peak > 0.99f));
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void TheControlSchemeSwitchIsSaved()
    {
        Player.Open("MainMenu");
        Play.Run("wait 1", "press ControlScheme");
        // Pressing the switch writes the save file straight away, with no further wait.
        Assert.Contains("<AlternateControlScheme>true</AlternateControlScheme>", File.ReadAllText(GameState.FilePath));
        Assert.StartsWith("Controls: select a tile", Play.Find<MainMenuScene>().ControlSchemeLabel.text);
    }
}
