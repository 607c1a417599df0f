/*
 * Removes each particle that collides with it by fizzling it, with a hit animation only outside
 * simulation and a collision sound when playSounds is set. Unlike ExitTile it plays no rumble and
 * keeps the base Priority, and its only state is the simulation flag.
 */
using UnityEngine;

/// <summary>
/// A (solid) wall tile type that simply serves to remove particles when collided with.
/// </summary>
public class WallTile : TileBase
{
	private bool _isSimulating;

	public WallTile(TileData tileData) : base(tileData)
	{
	}

	private static readonly DisplayerType[] EFFECT_LAYERS = new DisplayerType[1];

	public override void Initialize()
	{
		Displayer.ShowBackground("default");
	}

	public override void HandleParticleCollision(IParticle particle, bool playSounds)
	{
		particle.Fizzle();

		if (!_isSimulating)
			Displayer.PlayEffectAnimation(new string[]{"hit", null});
		
		if (playSounds)
			Displayer.PlayCollisionSound(particle);
	}
	
	public override void StartSimulation()
	{
		_isSimulating = true;
	}
	
	public override void EndSimulation()
	{
		_isSimulating = false;
	}

	public override bool IsClear
	{
		get
		{
			return false;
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
		return new WallTile(TileData);
	}
}
