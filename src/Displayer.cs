/// <summary>
/// The view of one tile: its background, the animation sequence on each effect layer and its sounds.
/// </summary>
public class Displayer
{
	public Displayer(LevelPlayer levelPlayer, ITile tile, int row, int column)
	{
		LevelPlayer = levelPlayer;
		Row = row;
		Column = column;
		Type = tile.DisplayerType;
		Animations = new string[tile.EffectLayers.Length][];
	}

	public LevelPlayer LevelPlayer { get; private set; }
	public int Row { get; private set; }
	public int Column { get; private set; }
	public DisplayerType Type { get; private set; }
	public string Background { get; private set; }

	/// <summary>
	/// The sequence playing on each effect layer: each name plays once, the last one loops; null
	/// shows nothing.
	/// </summary>
	public string[][] Animations { get; private set; }

	public void ShowBackground(string name)
	{
		Background = name;
	}

	public void PlayEffectAnimation(string name)
	{
		PlayEffectAnimation(0, name);
	}

	public void PlayEffectAnimation(string[] names)
	{
		PlayEffectAnimation(0, names);
	}

	public void PlayEffectAnimation(int layer, string name)
	{
		PlayEffectAnimation(layer, new string[]{name});
	}

	public void PlayEffectAnimation(int layer, string[] names)
	{
		Animations[layer] = names;
	}

	public void PlayCollisionSound(IParticle particle)
	{
		AudioPlayer.Instance.PlaySound(AudioManager.Get("Game").Load("collision" + particle.Color));
	}

	/// <summary>
	/// Has the simulation end this tile too.
	/// </summary>
	public void AddTileToSimulation(ITile tile)
	{
		LevelPlayer.AddTileToSimulation(tile);
	}
}
