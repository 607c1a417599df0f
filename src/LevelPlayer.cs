using System.Collections.Generic;
using System.Linq;
using InControl;
using UnityEngine;

/// <summary>
/// Plays a level: steps the particles over the board, places the player's pieces and previews
/// their path.
/// </summary>
public class LevelPlayer : MonoBehaviour
{
	/// <summary>
	/// The distance between two cells, in world units.
	/// </summary>
	public const float TILE_SIZE = 64f;

	/// <summary>
	/// The scaled seconds between two steps of the particles.
	/// </summary>
	private const float STEP_TIME = 0.15f;

	/// <summary>
	/// Each cannon fires once every this many steps.
	/// </summary>
	private const int SPAWN_STEPS = 6;

	/// <summary>
	/// The cell that the tutorial asks for the first piece on.
	/// </summary>
	private static readonly IntVector2 FIRST_TILE = new IntVector2(2, 6);

	private GameScene _gameScene;
	private readonly List<ITile> _simulatedTiles = new List<ITile>();
	private readonly HashSet<ITile> _reachedExits = new HashSet<ITile>();
	private float _stepTime;
	private int _stepCount;
	private IntVector2? _selectedCell;

	public Level Level { get; private set; }

	/// <summary>
	/// The pieces placed by the player, indexed [row, column].
	/// </summary>
	public ITile[,] AddedTiles { get; private set; }

	/// <summary>
	/// The world position of cell (0, 0); rows go right, columns go down.
	/// </summary>
	public Vector2 TileAreaOffset { get; private set; }

	public bool IsPlaying { get; private set; }

	public List<Particle> Particles { get; private set; }

	/// <summary>
	/// The cells that the particles pass in the simulated run.
	/// </summary>
	public List<IntVector2> PreviewPath { get; private set; }

	/// <summary>
	/// The piece to place with the default controls, or -1.
	/// </summary>
	public int SelectedPiece { get; private set; }

	/// <summary>
	/// How many of each piece are left to place.
	/// </summary>
	public int[] PieceCounts { get; private set; }

	public void Initialize(GameScene gameScene, Level level)
	{
		_gameScene = gameScene;
		Level = level;
		Particles = new List<Particle>();
		Vector2 boardCentre = OrthelloManager.Instance.OrthelloCamera.ScreenToWorldPoint(
			new Vector3((gameScene.SidePanel.PanelWidth + Screen.width) / 2f, Screen.height / 2f, 0f));
		TileAreaOffset = boardCentre + new Vector2(-(level.Width - 1) * TILE_SIZE / 2f, (level.Height - 1) * TILE_SIZE / 2f);
		gameScene.TutorialController.Initialize(level);
		Reset();
	}

	public void Play()
	{
		IsPlaying = true;
		if (_gameScene.TutorialController.enabled)
			_gameScene.TutorialController.Activate();
	}

	public void Stop()
	{
		IsPlaying = false;
	}

	/// <summary>
	/// Removes the pieces, makes the level's tiles afresh and clears the particles.
	/// </summary>
	public void Reset()
	{
		AddedTiles = new ITile[Level.Width, Level.Height];
		PieceCounts = Level.Pieces.Select(p => p.Count).ToArray();
		SelectedPiece = -1;
		_selectedCell = null;
		Particles.Clear();
		_reachedExits.Clear();
		foreach (Layer layer in Level.Layers)
		{
			for (int row = 0; row < Level.Width; row++)
			{
				for (int col = 0; col < Level.Height; col++)
				{
					if (layer.Tiles[row, col] != null)
					{
						layer.Tiles[row, col] = layer.Tiles[row, col].Clone();
						Attach(layer.Tiles[row, col], row, col);
					}
				}
			}
		}

		// An AllPressed gate opens once every switch of its colour has been hit.
		foreach (SwitchGateTile gate in LayerTiles().OfType<SwitchGateTile>())
			gate.RequiredActivations = LayerTiles().OfType<SwitchTile>().Count(s => s.TileData.Color == gate.TileData.Color);

		BoardChanged();
	}

	/// <summary>
	/// Picks the piece of a side panel slot: selects it, or with the alternate controls places it on
	/// the selected cell.
	/// </summary>
	public void PiecePressed(int index)
	{
		if (index >= PieceCounts.Length || PieceCounts[index] == 0)
			return;

		TutorialController tutorial = _gameScene.TutorialController;
		if (!GameState.Instance.AlternateControlScheme)
		{
			SelectedPiece = index;
			_gameScene.SidePanel.Refresh();
		}
		else if (_selectedCell.HasValue && (!tutorial.ControlLocked || tutorial.PlaceFirstPiece))
			Place(index, _selectedCell.Value);
	}

	public void AddTileToSimulation(ITile tile)
	{
		_simulatedTiles.Add(tile);
	}

	/// <summary>
	/// The tile that handles a cell's particles: the one of highest priority, ties going to the
	/// piece, then to the upper layer.
	/// </summary>
	public ITile GetHandler(int row, int col)
	{
		ITile handler = AddedTiles[row, col];
		for (int d = Level.Layers.Count - 1; d >= 0; d--)
		{
			ITile tile = Level.Layers[d].Tiles[row, col];
			if (tile != null && (handler == null || tile.Priority > handler.Priority))
				handler = tile;
		}
		return handler;
	}

	public bool CanPlace(int row, int col)
	{
		return AddedTiles[row, col] == null && Level.Layers.All(l => l.Tiles[row, col] == null || l.Tiles[row, col].IsClear);
	}

	/// <summary>
	/// The screen position of a cell's centre.
	/// </summary>
	public Vector2 GetScreenPosition(int row, int col)
	{
		return OrthelloManager.Instance.OrthelloCamera.WorldToScreenPoint(TileAreaOffset + new Vector2(row * TILE_SIZE, -col * TILE_SIZE));
	}

	private IntVector2 GetCell(Vector2 screenPosition)
	{
		Vector2 world = OrthelloManager.Instance.OrthelloCamera.ScreenToWorldPoint(screenPosition);
		return new IntVector2(Mathf.RoundToInt((world.x - TileAreaOffset.x) / TILE_SIZE), Mathf.RoundToInt((TileAreaOffset.y - world.y) / TILE_SIZE));
	}

	private bool IsOnBoard(int row, int col)
	{
		return row >= 0 && col >= 0 && row < Level.Width && col < Level.Height;
	}

	private IEnumerable<ITile> LayerTiles()
	{
		return Level.Layers.SelectMany(l => l.Tiles.Cast<ITile>()).Where(t => t != null);
	}

	private void Attach(ITile tile, int row, int col)
	{
		tile.Displayer = new Displayer(this, tile, row, col);
		tile.Initialize();
	}

	private void Update()
	{
		if (!IsPlaying || GameScene.IsPausedForOffScreen)
			return;

		HandleInput();

		_stepTime += Time.deltaTime;
		while (IsPlaying && _stepTime >= STEP_TIME)
		{
			_stepTime -= STEP_TIME;
			Step();
		}
	}

	private void HandleInput()
	{
		TutorialController tutorial = _gameScene.TutorialController;
		if (_gameScene.IsModalWindowOpen && !tutorial.ControlLocked)
			return;

		// A push of the pad's stick moves the virtual mouse one cell.
		InputDevice device = InputManager.ActiveDevice;
		InputControl stickX = device.GetControl(InputControlType.LeftStickX);
		InputControl stickY = device.GetControl(InputControlType.LeftStickY);
		if (stickX.WasPressed || stickY.WasPressed)
		{
			IntVector2 cell = GetCell(VirtualMouse.Position);
			int row = Mathf.Clamp(cell.x + (stickX.WasPressed ? (int)Mathf.Sign(stickX.Value) : 0), 0, Level.Width - 1);
			int col = Mathf.Clamp(cell.y - (stickY.WasPressed ? (int)Mathf.Sign(stickY.Value) : 0), 0, Level.Height - 1);
			VirtualMouse.Position = GetScreenPosition(row, col);
		}

		if (VirtualMouse.GetButtonDown(0))
		{
			IntVector2 cell = GetCell(VirtualMouse.Position);
			bool alternate = GameState.Instance.AlternateControlScheme;
			bool asked = cell.x == FIRST_TILE.x && cell.y == FIRST_TILE.y && (alternate ? tutorial.SelectFirstTile : tutorial.PlaceFirstPiece);
			if (!IsOnBoard(cell.x, cell.y) || !CanPlace(cell.x, cell.y) || (tutorial.ControlLocked && !asked))
				return;

			if (alternate)
			{
				_selectedCell = cell;
				if (tutorial.SelectFirstTile)
					tutorial.FirstTileSelected();
			}
			else if (SelectedPiece >= 0)
				Place(SelectedPiece, cell);
		}
	}

	private void Place(int index, IntVector2 cell)
	{
		ITile tile = Level.Pieces[index].Tile.Clone();
		AddedTiles[cell.x, cell.y] = tile;
		Attach(tile, cell.x, cell.y);
		_selectedCell = null;
		if (--PieceCounts[index] == 0)
			SelectedPiece = -1;

		foreach (SwitchGateTile gate in LayerTiles().OfType<SwitchGateTile>())
			gate.ResetActivations();

		BoardChanged();
		if (_gameScene.TutorialController.PlaceFirstPiece)
			_gameScene.TutorialController.FirstPiecePlaced();
	}

	/// <summary>
	/// Previews the particles' path in a simulated run that leaves the board as it was.
	/// </summary>
	private void BoardChanged()
	{
		List<ITile> tiles = LayerTiles().Concat(AddedTiles.Cast<ITile>().Where(t => t != null)).ToList();
		tiles.ForEach(t => t.StartSimulation());
		_simulatedTiles.Clear();

		List<Particle> particles = new List<Particle>();
		PreviewPath = new List<IntVector2>();
		Spawn(particles, false);
		// A particle may bounce for ever, so the run is bounded.
		for (int i = 0; i < Level.Width * Level.Height * 4 && particles.Count > 0; i++)
			MoveParticles(particles, PreviewPath);

		tiles.Concat(_simulatedTiles).ForEach(t => t.EndSimulation());
		_gameScene.SidePanel.Refresh();
	}

	private void Step()
	{
		if (_stepCount++ % SPAWN_STEPS == 0)
			Spawn(Particles, true);

		MoveParticles(Particles, null);

		if (_reachedExits.Count > 0 && _reachedExits.Count == LayerTiles().OfType<ExitTile>().Count())
		{
			Stop();
			_gameScene.LevelComplete();
		}
	}

	private void Spawn(List<Particle> particles, bool playSounds)
	{
		foreach (CannonTile cannon in LayerTiles().OfType<CannonTile>())
		{
			Particle particle = new Particle(this, cannon.Displayer.Row, cannon.Displayer.Column, cannon.TileData.Color);
			particles.Add(particle);
			cannon.HandleParticleCollision(particle, playSounds);
		}
	}

	/// <summary>
	/// Moves each moving particle one cell and hands every particle to its cell's handler. The
	/// simulated run, with a path, plays no sounds and reaches no exit.
	/// </summary>
	private void MoveParticles(List<Particle> particles, List<IntVector2> path)
	{
		foreach (Particle particle in particles.ToArray())
		{
			if (particle.IsMoving)
				particle.Move();

			ITile handler = IsOnBoard(particle.Row, particle.Column) ? GetHandler(particle.Row, particle.Column) : null;
			if (handler == null)
			{
				particles.Remove(particle);
				continue;
			}

			IntVector2 cell = new IntVector2(particle.Row, particle.Column);
			if (path != null && !path.Contains(cell))
				path.Add(cell);

			handler.HandleParticleCollision(particle, path == null);
			if (path == null && handler is ExitTile)
				_reachedExits.Add(handler);
			if (particle.IsFizzled)
				particles.Remove(particle);
		}
	}
}
