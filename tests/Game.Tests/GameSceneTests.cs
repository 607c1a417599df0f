/*
 * Drives whole game scenes through the Play helper and checks them by their visible results.
 * Playing a known solution completes the level and records it once even when it is played twice.
 * Escape or an application pause freezes time and pitch and blocks placing, and the R key undoes
 * pieces, particles and tile damage. A missing game falls back to level b08, and the off-screen
 * pause stops time, sound, rumble and particle movement. The constructor calls Play.Reset, and
 * xUnit builds a new instance for every test, so each test starts from that reset.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameSceneTests
{
    public GameSceneTests()
    {
        Play.Reset();
    }

    /// <summary>
    /// Each placement array is read in triples passed to Play.Place, so b08's { 0, 4, 5, 0, 4, 2 }
    /// makes two calls: Place(0,4,5) and Place(0,4,2).
    /// </summary>
    public static TheoryData<ILevelDefinition, string, int[]> Solutions = new TheoryData<ILevelDefinition, string, int[]>
    {
        { new CLevel01(), "c01", new[] { 0, 2, 6 } },
        { new CLevel02(), "c02", new[] { 0, 2, 4 } },
        { new BLevel08(), "b08", new[] { 0, 4, 5, 0, 4, 2 } }
    };

    [Theory]
    [MemberData(nameof(Solutions))]
    public void PlacingTheRightPiecesCompletesTheLevelAndRecordsItOnce(ILevelDefinition level, string id, int[] placements)
    {
        // The level is played twice so the closing asserts can show that a second completion does
        // not add the id again.
        for (int round = 0; round < 2; ++round)
        {
            GameScene scene = Play.Game(level);
            for (int i = 0; i < placements.Length; i += 3)
            {
                Play.Place(placements[i], placements[i + 1], placements[i + 2]);
            }
            // Completion must not follow the placement at once: it is absent after 0.2 seconds and
            // must show within the next 8 seconds of play.
            Play.Run("wait 0.2");
            Assert.False(Play.IsActive("LevelComplete"));
            Play.Run("wait 8");
            Assert.True(Play.IsActive("LevelComplete"));
            Assert.False(scene.LevelPlayer.IsPlaying);
        }
        // Exactly one entry after two rounds, and it is also written into the file at
        // GameState.FilePath as a string element.
        Assert.Equal(new[] { id }, GameState.Instance.LevelsCompleted);
        Assert.Contains("<string>" + id + "</string>", File.ReadAllText(GameState.FilePath));
    }

    [Fact]
    public void EscapeOrAnApplicationPausePausesAndResumeGoesOn()
    {
        GameScene scene = Play.Game(new BLevel08());
        Play.Run("key Escape");
        Assert.True(Play.IsActive("PauseMenu") && scene.IsModalWindowOpen);
        Assert.Equal(0.0f, Time.timeScale);
        Assert.Equal(0.0f, AudioPlayer.Instance.Pitch);
        // While paused a placement is ignored and the cell stays null; the same call after Resume
        // lands.
        Play.Place(0, 4, 5);
        Assert.Null(scene.LevelPlayer.AddedTiles[4, 5]);

        Play.Run("press Resume");
        Assert.False(Play.IsActive("PauseMenu") || scene.IsModalWindowOpen);
        Assert.Equal(1.0f, Time.timeScale);
        Play.Place(0, 4, 5);
        Assert.NotNull(scene.LevelPlayer.AddedTiles[4, 5]);

        Play.Run("pause");
        Assert.True(Play.IsActive("PauseMenu") && scene.IsModalWindowOpen);
        Assert.Equal(0.0f, Time.timeScale);
        // Pausing again while already paused must not stack, because one Resume is enough to close
        // the menu and restore time.
        Play.Run("pause", "press Resume");
        Assert.False(Play.IsActive("PauseMenu") || scene.IsModalWindowOpen);
        Assert.Equal(1.0f, Time.timeScale);
    }

    [Fact]
    public void ResetRemovesThePiecesAndParticlesAndRenewsTheTiles()
    {
        GameScene scene = Play.Game(new CLevel02());
        LevelPlayer levelPlayer = scene.LevelPlayer;
        Play.Place(0, 2, 4);
        Play.Run("wait 2");
        // Two seconds of play must lower this BreakableTile's hits below 4 and leave particles;
        // after R the tile at the same cell reads 4 again.
        ITile breakable = levelPlayer.Level.Layers[1].Tiles[6, 1];
        Assert.True(((BreakableTile)breakable).Hits < 4 && levelPlayer.Particles.Any());

        Play.Run("key R");
        Assert.Null(levelPlayer.AddedTiles[2, 4]);
        // The one piece of kind 0 placed earlier is counted back into stock.
        Assert.Equal(1, levelPlayer.PieceCounts[0]);
        Assert.Empty(levelPlayer.Particles);
        Assert.Equal(4, ((BreakableTile)levelPlayer.Level.Layers[1].Tiles[6, 1]).Hits);
    }

    [Fact]
    public void WithoutAGameSetTheSceneFallsBackToTheBonusLevel()
    {
        // A null game must still start a bonus game on b08 and mark b08 as the last played level
        // of the main level select.
        GameScene scene = Play.Game(null);
        Assert.Equal("b08", scene.CurrentGame.Level.Id);
        Assert.Equal(GameMode.Bonus, scene.CurrentGame.Mode);
        Assert.Equal("b08", LevelSelectData.MainLevelSelect.LastPlayedLevel);
    }

    [Fact]
    public void TheOffScreenPauseStopsTimeSoundRumbleAndInput()
    {
        GameScene scene = Play.Game(new CLevel02());
        // A 10 second rumble would still be running, so a leftMotor of 0 shows that the off-screen
        // pause silenced it.
        RumbleManager.Instance.Rumble(1.0f, 1.0f, 10.0f);
        GameScene.IsPausedForOffScreen = true;
        Assert.Equal(0.0f, Time.timeScale);
        Assert.Equal(0.0f, AudioPlayer.Instance.Pitch);
        Assert.Equal(0.0f, InControl.InputManager.ActiveDevice.leftMotor);
        // Column * 100 + Row packs each particle's cell into one number, for example column 3 and
        // row 7 give 307, so the arrays compare positions before and after one second.
        int[] cells = scene.LevelPlayer.Particles.Select(p => p.Column * 100 + p.Row).ToArray();
        // Escape must not open the pause menu while the off-screen pause holds, and the particles
        // must not move.
        Play.Run("key Escape", "wait 1");
        Assert.False(Play.IsActive("PauseMenu"));
        Assert.Equal(cells, scene.LevelPlayer.Particles.Select(p => p.Column * 100 + p.Row).ToArray());

        GameScene.IsPausedForOffScreen = false;
        Assert.Equal(1.0f, Time.timeScale);
        Assert.Equal(1.0f, AudioPlayer.Instance.Pitch);
    }
}
