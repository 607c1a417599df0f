/// <summary>
/// A tile of the board: a level's tile or a piece that the player placed.
/// </summary>
public interface ITile
{
	TileData TileData { get; }
	Displayer Displayer { get; set; }
	/// <summary>
	/// Of the tiles on a cell, the one of highest priority handles its particles.
	/// </summary>
	int Priority { get; }
	/// <summary>
	/// True if a piece may be placed over this tile.
	/// </summary>
	bool IsClear { get; }
	DisplayerType DisplayerType { get; }
	DisplayerType[] EffectLayers { get; }
	void Initialize();
	void HandleParticleCollision(IParticle particle, bool playSounds);
	/// <summary>
	/// Saves the tile's state before a simulated run; EndSimulation restores it.
	/// </summary>
	void StartSimulation();
	void EndSimulation();
	/// <summary>
	/// Makes a fresh tile from the same data.
	/// </summary>
	ITile Clone();
}
