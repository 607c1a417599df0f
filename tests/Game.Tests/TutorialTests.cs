/*
 * Plays the tutorial of the first main level step by step, for both control schemes, and checks
 * that it stays off where it should. Step waits for each named step object, checks that controls
 * are locked and that the arrow points at the expected cell, and then presses Proceed. The full
 * run ends with the tutorial closed, its flag saved and the level completed.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class TutorialTests
{
    /// <summary>
    /// Set by the test before Step is first called, since Step reads it.
    /// </summary>
    private TutorialController _tutorial;

    public TutorialTests()
    {
        Play.Reset();
    }

    /// <summary>
    /// Waits for the step, checks where the arrow points (null: no cell), and moves on with its button.
    /// </summary>
    private void Step(string name, int[] cell, bool proceed = true)
    {
        // Waits up to 300 frames for the step to show, then 10 more so that it settles before the
        // checks.
        for (int frame = 0; frame < 300 && !Play.IsActive(name); ++frame)
        {
            Engine.Frame();
        }
        Play.Run("frames 10");
        Assert.True(Play.IsActive(name), name);
        Assert.True(_tutorial.ControlLocked);
        if (cell != null)
        {
            Vector2 screen = Play.Find<LevelPlayer>().GetScreenPosition(cell[0], cell[1]);
            Vector3 arrow = _tutorial.ArrowContainer.transform.localPosition;
            // The arrow's local position is scaled by 1.5 to match the screen position, to 2
            // decimal places; e.g. an arrow at x 100 must meet a cell at screen x 150.
            Assert.Equal(screen.x, arrow.x * 1.5f, 2);
            Assert.Equal(screen.y, arrow.y * 1.5f, 2);
        }
        if (proceed)
        {
            Play.Run("press Proceed");
        }
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TheTutorialRunsThroughEveryStepThenSavesAndUnlocks(bool alternate)
    {
        GameState.Instance.TutorialDisplayed = false;
        GameState.Instance.AlternateControlScheme = alternate;
        GameScene scene = Play.Game(new CLevel01());
        _tutorial = scene.TutorialController;

        Step("Step0", null, false);
        // While the first step holds the controls, Escape and R do not open the pause menu.
        Play.Run("key Escape", "key R");
        Assert.False(Play.IsActive("PauseMenu"));
        Play.Run("press Proceed");
        Step("Step1", new[] { 2, 12 });
        Step("Step2", new[] { 6, 0 });
        Step("Step3", new[] { 7, 7 });
        if (alternate)
        {
            Step("Step4", new[] { 2, 6 }, false);
            // Clicking the wrong cell does not advance Step4; the right cell moves on to Step5
            // without placing the piece.
            Play.Click(3, 6);
            Play.Run("press Piece1");
            Assert.True(Play.IsActive("Step4"));
            Play.Click(2, 6);
            Play.Run("press Piece1");
            Assert.Null(scene.LevelPlayer.AddedTiles[2, 6]);
            Step("Step5", null, false);
        }
        else
        {
            Step("AltStep4", null);
            Step("AltStep5", new[] { 2, 6 }, false);
        }
        Play.Run("press Piece1");
        Play.Click(3, 6);
        // The tutorial refuses the piece on (3,6) and accepts it only on the cell the arrow
        // marked.
        Assert.Null(scene.LevelPlayer.AddedTiles[3, 6]);
        Play.Click(2, 6);
        Assert.IsType<ForwardReflectorTile>(scene.LevelPlayer.AddedTiles[2, 6]);

        Step("Step6", null);
        Play.Run("frames 2");
        // Two frames after the last step the tutorial has let go of the controls and closed its
        // window.
        Assert.False(_tutorial.ControlLocked || _tutorial.enabled || scene.IsModalWindowOpen);
        Assert.False(Play.IsActive("TutorialPanel"));
        Assert.Contains("<TutorialDisplayed>true</TutorialDisplayed>", File.ReadAllText(GameState.FilePath));
        Play.Run("wait 4");
        Assert.True(Play.IsActive("LevelComplete"));
    }

    [Theory]
    [InlineData("c02", false)]
    [InlineData("c01", true)]
    public void TheTutorialStaysOffOnOtherLevelsAndOnceDisplayed(string id, bool displayed)
    {
        GameState.Instance.TutorialDisplayed = displayed;
        // The tutorial stays off both on level c02 and on c01 once it has been displayed.
        GameScene scene = Play.Game(id == "c01" ? (ILevelDefinition)new CLevel01() : new CLevel02());
        Play.Run("wait 3");
        Assert.False(scene.TutorialController.enabled || scene.TutorialController.ControlLocked || scene.IsModalWindowOpen);
        Assert.False(Play.IsActive("Step0") || Play.IsActive("TutorialPanel"));
    }
}
