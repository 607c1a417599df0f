/// <summary>
/// A particle that the level player moves over the board.
/// </summary>
public class Particle : IParticle
{
	private readonly LevelPlayer _levelPlayer;

	public Particle(LevelPlayer levelPlayer, int row, int column, TileColor color)
	{
		_levelPlayer = levelPlayer;
		Row = row;
		Column = column;
		Color = color;
		IsVisible = true;
	}

	public int Row { get; private set; }
	public int Column { get; private set; }
	public TileDirection Direction { get; private set; }
	public TileColor Color { get; private set; }
	public bool IsVisible { get; set; }
	public int Counter { get; set; }

	/// <summary>
	/// True if StartMove was called since the particle last moved.
	/// </summary>
	public bool IsMoving { get; private set; }

	public bool IsFizzled { get; private set; }

	public void StartMove(TileDirection direction)
	{
		Direction = direction;
		IsMoving = true;
	}

	public void Fizzle()
	{
		IsFizzled = true;
	}

	public void Teleport(int row, int column)
	{
		Row = row;
		Column = column;
		((PortalTile)_levelPlayer.AddedTiles[row, column]).Teleport();
	}

	/// <summary>
	/// Moves the particle one cell in its direction.
	/// </summary>
	public void Move()
	{
		IsMoving = false;
		switch (Direction)
		{
		case TileDirection.Up:
			Column--;
			break;
		case TileDirection.Down:
			Column++;
			break;
		case TileDirection.Left:
			Row--;
			break;
		case TileDirection.Right:
			Row++;
			break;
		}
	}
}
