/*
 * Removes each particle that reaches it: the particle fizzles, and outside a simulation the tile
 * also plays a hit animation and a rumble. The simulation flag is its only state, so
 * StartSimulation and EndSimulation have nothing to save or restore.
 */
using UnityEngine;

/// <summary>
/// A tile type that removes any particle that collides with it.
/// </summary>
public class ExitTile : TileBase
{
	private bool _isSimulating;

	public ExitTile(TileData tileData) : base(tileData)
	{
	}

	private static readonly DisplayerType[] EFFECT_LAYERS = new DisplayerType[1];

	/// <summary>
	/// Returns 0, where SwitchTile returns 10 and the other tiles here keep the base value.
	/// </summary>
	public override int Priority
	{
		get
		{
			return 0;
		}
	}

	public override void Initialize()
	{
		Displayer.ShowBackground("default");
	}

	public override void HandleParticleCollision(IParticle particle, bool playSounds)
	{
		particle.Fizzle();

		if (!_isSimulating)
		{
			Displayer.PlayEffectAnimation(new string[]{"hit", null});
			RumbleManager.Instance.Rumble(0.5f, 0.5f, 1f);
		}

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
		return new ExitTile(TileData);
	}
}
