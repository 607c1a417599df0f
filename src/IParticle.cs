/// <summary>
/// A particle on the board, as the tiles see it.
/// </summary>
public interface IParticle
{
	TileDirection Direction { get; }
	TileColor Color { get; }
	/// <summary>
	/// False while the particle waits in a portal.
	/// </summary>
	bool IsVisible { get; set; }
	/// <summary>
	/// The collisions left to wait in a portal.
	/// </summary>
	int Counter { get; set; }
	/// <summary>
	/// Moves the particle one cell in the direction on the next step.
	/// </summary>
	void StartMove(TileDirection direction);
	/// <summary>
	/// Removes the particle.
	/// </summary>
	void Fizzle();
	/// <summary>
	/// Puts the particle on another cell without a move.
	/// </summary>
	void Teleport(int row, int column);
}
