using UnityEngine;

/// <summary>
/// A basic "floor" tile type that is simply a visualization and does not do anything in particular.
/// </summary>
public class FloorTile : TileBase
{
	public FloorTile(TileData tileData) : base(tileData)
	{
	}

	private static readonly DisplayerType[] EFFECT_LAYERS = new DisplayerType[1];

	public override void Initialize()
	{
		// The background is the floor style of the current level, not a fixed name, so floors
		// follow the level's look.
		Displayer.ShowBackground(Displayer.LevelPlayer.Level.LevelDefinition.FloorStyle);
	}

	// @NOTE just move past it, not actually a collision.
	public override void HandleParticleCollision(IParticle particle, bool playSounds)
	{
		// The particle keeps its direction with no sound or effect, because passing a floor is not
		// treated as a hit.
		particle.StartMove(particle.Direction);
	}

	public override bool IsClear
	{
		get
		{
			return true;
		}
	}

	public override DisplayerType[] EffectLayers
	{
		get
		{
			return EFFECT_LAYERS;
		}
	}

	public override ITile Clone()
	{
		return new FloorTile(TileData);
	}
}
