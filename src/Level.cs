using System.Collections.Generic;

/// <summary>
/// The model of a level: its layers of tiles and the pieces the player may place.
/// </summary>
public class Level
{
	public Level(ILevelDefinition levelDefinition, int width, int height)
	{
		LevelDefinition = levelDefinition;
		Width = width;
		Height = height;
		Layers = new List<Layer>();
		Pieces = new List<LevelPiece>();
	}

	public ILevelDefinition LevelDefinition { get; private set; }
	public int Width { get; private set; }
	public int Height { get; private set; }
	public List<Layer> Layers { get; private set; }
	public List<LevelPiece> Pieces { get; private set; }
}

/// <summary>
/// One layer of tiles, indexed [row, column]; a cell may hold null.
/// </summary>
public class Layer
{
	public Layer(int width, int height)
	{
		Tiles = new ITile[width, height];
	}

	public ITile[,] Tiles { get; private set; }
}

/// <summary>
/// A piece the player may place: the template that placing clones, and how many.
/// </summary>
public class LevelPiece
{
	public ITile Tile;
	public int Count;
}
