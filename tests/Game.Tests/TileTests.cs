/*
 * Checks the tile rules on one small board whose map holds each kind of tile, with time stopped so
 * nothing moves unless a test moves it. The tests hand particles straight to a tile through Hit,
 * which calls HandleParticleCollision, and read the result from the particle and from the tile's
 * state. Pieces are added the way a player adds them, through Play.Place with keys and clicks. The
 * piece list puts Portal in slot 0 with three pieces and ForwardReflector in slot 1 with one. At
 * reads layer 1, where the map's tiles sit, indexed by column x and row y of the map strings.
 */
using System.Linq;
using Xunit;

/// <summary>
/// The tile rules, on a board of every tile kind, with time stopped.
/// </summary>
public class TileTests
{
    /// <summary>
    /// Set once by the constructor; xUnit builds a new instance and so a new board for each test.
    /// </summary>
    private readonly LevelPlayer _levelPlayer;

    public TileTests()
    {
        Play.Reset();
        LevelDefinition level = new LevelDefinition
        {
            Id = "tiles",
            Map = new[]
            {
                "aAbcCDtT",
                "yyY>#BLE",
                "g......P",
                ".^...^.."
            },
            Legend = new[]
            {
                "a Switch Red", "A SwitchGate Red StartsClosed", "b SwitchGate Red StartsOpen",
                "c Switch Green ReverseRegular", "g Switch Green", "C SwitchGate Green StartsClosed", "D SwitchGate Green StartsOpen",
                "t Switch Blue Toggles", "T SwitchGate Blue StartsClosed",
                "y Switch Yellow", "Y SwitchGate Yellow StartsClosed AllPressed", "L Laser Red", "P Portal Red"
            },
            Pieces = "Portal 3 ForwardReflector 1"
        };
        // Time stands still, so only the tests' own particles move.
        UnityEngine.Time.timeScale = 0.0f;
        // Play.Game opens the level in Normal mode and waits before returning the scene.
        _levelPlayer = Play.Game(level).LevelPlayer;
    }

    private ITile At(int x, int y)
    {
        return _levelPlayer.Level.Layers[1].Tiles[x, y];
    }

    /// <summary>
    /// Hands the tile a particle that moved right onto it, or one just spawned there.
    /// </summary>
    private Particle Hit(ITile tile, TileColor color = TileColor.White, bool moved = true)
    {
        // A moved particle starts offset by one so that StartMove and Move bring it onto the tile
        // before the collision; otherwise it is created on the tile, as a spawned one is.
        Particle particle = new Particle(_levelPlayer, tile.Displayer.Row - (moved ? 1 : 0), tile.Displayer.Column, color);
        if (moved)
        {
            particle.StartMove(TileDirection.Right);
            particle.Move();
        }
        tile.HandleParticleCollision(particle, true);
        return particle;
    }

    private bool Passes(int x, int y)
    {
        // A tile lets a particle through when the particle is not fizzled after the collision.
        return !Hit(At(x, y)).IsFizzled;
    }

    [Fact]
    public void BreakableStopsFourParticlesThenLetsThemThroughAndRestoresHitsAfterASimulation()
    {
        BreakableTile breakable = (BreakableTile)At(5, 1);
        // Hits taken between StartSimulation and EndSimulation are undone, so after two simulated
        // hits the count is still 4.
        breakable.StartSimulation();
        Hit(breakable);
        breakable.StartSimulation();
        Hit(breakable);
        breakable.EndSimulation();
        Assert.Equal(4, breakable.Hits);

        for (int i = 0; i < 4; ++i)
        {
            Assert.False(breakable.IsClear);
            Assert.True(Hit(breakable).IsFizzled);
        }
        // The fifth particle keeps moving right, and the tile is now clear.
        Particle particle = Hit(breakable);
        Assert.True(!particle.IsFizzled && particle.IsMoving && particle.Direction == TileDirection.Right);
        Assert.True(breakable.IsClear);
    }

    [Fact]
    public void LaserLetsOnlyItsOwnColourThrough()
    {
        Assert.False(Hit(At(6, 1), TileColor.Red).IsFizzled);
        Assert.True(Hit(At(6, 1), TileColor.White).IsFizzled);
    }

    [Fact]
    public void CannonLaunchesItsOwnParticlesAndBlocksOthers()
    {
        // A particle created on the cannon is launched to the right, while one arriving from
        // outside fizzles.
        Particle spawned = Hit(At(3, 1), TileColor.White, false);
        Assert.True(spawned.IsMoving && spawned.Direction == TileDirection.Right);
        Assert.True(Hit(At(3, 1)).IsFizzled);
    }

    [Fact]
    public void PortalSendsToTheFirstPartnerOfItsColourWhereTheParticleWaitsTwoSteps()
    {
        // The map's portal at (7,2) fizzles a white particle.
        Assert.True(Hit(At(7, 2)).IsFizzled);

        Play.Place(0, 2, 2);
        Play.Place(0, 4, 2);
        Play.Place(0, 6, 2);
        // The three portals are placed at x 2, 4 and 6; entering the last one sends the particle
        // to the first at (2,2), where it waits hidden and still.
        Particle particle = Hit(_levelPlayer.AddedTiles[6, 2]);
        Assert.Equal(new[] { 2, 2 }, new[] { particle.Row, particle.Column });
        Assert.False(particle.IsVisible || particle.IsMoving || particle.IsFizzled);

        ITile target = _levelPlayer.GetHandler(2, 2);
        target.HandleParticleCollision(particle, true);
        Assert.False(particle.IsVisible || particle.IsMoving);
        // The particle reappears moving right only on the second collision at the target.
        target.HandleParticleCollision(particle, true);
        Assert.True(particle.IsVisible && particle.IsMoving && particle.Direction == TileDirection.Right);

        Particle back = Hit(target);
        // Entering the portal at x 2 sends the particle on to the one at x 4.
        Assert.Equal(4, back.Row);
    }

    [Fact]
    public void RegularSwitchMovesGatesFromTheirStartOnce()
    {
        // Hitting the red switch opens the gate that starts closed and closes the one that starts
        // open; a second hit changes nothing.
        Hit(At(0, 0));
        Assert.True(Passes(1, 0));
        Assert.False(Passes(2, 0));
        Hit(At(0, 0));
        Assert.True(Passes(1, 0));
        Assert.False(Passes(2, 0));
    }

    [Fact]
    public void ReverseRegularSwitchPutsGatesBackToTheirStart()
    {
        // The reverse switch leaves the green gates as they started; the regular green switch at
        // (0,2) swaps them, and the reverse switch then puts them back.
        Hit(At(3, 0));
        Assert.False(Passes(4, 0));
        Assert.True(Passes(5, 0));
        Hit(At(0, 2));
        Assert.True(Passes(4, 0));
        Assert.False(Passes(5, 0));
        Hit(At(3, 0));
        Assert.False(Passes(4, 0));
        Assert.True(Passes(5, 0));
    }

    [Fact]
    public void TogglesSwitchFlipsTheGateEveryHit()
    {
        Hit(At(6, 0));
        Assert.True(Passes(7, 0));
        Hit(At(6, 0));
        Assert.False(Passes(7, 0));
    }

    [Fact]
    public void AllPressedGateOpensOnceEverySwitchOfItsColourIsHitSinceThelastPiece()
    {
        // The gate needs two activations, one for each yellow switch on the board.
        Assert.Equal(2, ((SwitchGateTile)At(2, 1)).RequiredActivations);
        Hit(At(0, 1));
        Assert.False(Passes(2, 1));
        // Placing a piece clears the activations, so the earlier hit on (0,1) no longer counts
        // until that switch is hit again.
        Play.Place(1, 3, 2);
        Hit(At(1, 1));
        Assert.False(Passes(2, 1));
        Hit(At(0, 1));
        Assert.True(Passes(2, 1));
    }

    [Fact]
    public void TheHandlerIsTheHighestPriorityTileWithTiesToThePieceThenTheUpperLayer()
    {
        // Before any piece is placed the floor and the wall handle their cells.
        Assert.IsType<FloorTile>(_levelPlayer.GetHandler(3, 2));
        Assert.IsType<WallTile>(_levelPlayer.GetHandler(4, 1));
        Play.Place(1, 3, 2);
        Assert.IsType<ForwardReflectorTile>(_levelPlayer.GetHandler(3, 2));

        // The extra layer goes above the map's layers; its exit at (0,0) does not take over from
        // the switch, and its wall at (3,2) does not take over from the placed piece.
        Layer top = new Layer(_levelPlayer.Level.Width, _levelPlayer.Level.Height);
        top.Tiles[0, 0] = new ExitTile(new TileData());
        top.Tiles[3, 2] = new WallTile(new TileData());
        _levelPlayer.Level.Layers.Add(top);
        Assert.IsType<SwitchTile>(_levelPlayer.GetHandler(0, 0));
        Assert.IsType<ForwardReflectorTile>(_levelPlayer.GetHandler(3, 2));
    }

    [Fact]
    public void PiecesGoOnlyOnClearCellsWithoutAPiece()
    {
        // A wall, an uncleared breakable and the '^' cell at (1,3) all refuse a piece, so none of
        // the three portals is used.
        Play.Place(0, 4, 1);
        Play.Place(0, 5, 1);
        Play.Place(0, 1, 3);
        Assert.Equal(3, _levelPlayer.PieceCounts[0]);

        Play.Place(0, 3, 2);
        // A cell that already holds the portal refuses the reflector, leaving the counts at 2
        // portals and 1 reflector.
        Play.Place(1, 3, 2);
        Assert.IsType<PortalTile>(_levelPlayer.AddedTiles[3, 2]);
        Assert.Equal(new[] { 2, 1 }, _levelPlayer.PieceCounts);

        for (int i = 0; i < 4; ++i)
        {
            // Four hits clear the breakable, after which it accepts the reflector.
            Hit(At(5, 1));
        }
        Play.Place(1, 5, 1);
        Assert.IsType<ForwardReflectorTile>(_levelPlayer.AddedTiles[5, 1]);
    }

    [Fact]
    public void ThePreviewFollowsTheParticlesAndLeavesTheBoardAsItWas()
    {
        Assert.Contains(new IntVector2(1, 2), _levelPlayer.PreviewPath);
        Assert.Contains(new IntVector2(5, 1), _levelPlayer.PreviewPath);
        Assert.DoesNotContain(new IntVector2(1, 0), _levelPlayer.PreviewPath);
        // Building the preview leaves the breakable's hits untouched.
        Assert.Equal(4, ((BreakableTile)At(5, 1)).Hits);

        Hit(At(1, 1));
        // The yellow gate stays closed here; placing the reflector at (5,2) then moves the path
        // off (5,1) and onto (5,2).
        Assert.False(Passes(2, 1));
        Play.Place(1, 5, 2);
        Assert.DoesNotContain(new IntVector2(5, 1), _levelPlayer.PreviewPath);
        Assert.Contains(new IntVector2(5, 2), _levelPlayer.PreviewPath);
    }
}
