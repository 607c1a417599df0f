using UnityEngine;

/// <summary>
/// A tile type that emits particles in a single direction, but not in any other direction.
/// </summary>
public class CannonTile : TileBase
{
	private bool _isSimulating;

	public CannonTile(TileData tileData) : base(tileData)
	{
	}

	private static readonly DisplayerType[] EFFECT_LAYERS = new DisplayerType[]
	{
		DisplayerType.Coloured,
		DisplayerType.Transparent
	};

	public override void Initialize()
	{
		Displayer.ShowBackground("default");
		Displayer.PlayEffectAnimation(0, "cannon");
	}

	public override void HandleParticleCollision(IParticle particle, bool playSounds)
	{
		// @NOTE cannon particles ignore any lock as they are "moved" on their first collisions to begin with.
		if (particle.Direction == TileDirection.None)
		{
			// A particle whose direction is None has just been spawned here, so it is launched in
			// the cannon's own direction.
			particle.StartMove(TileData.Direction);

			if (!_isSimulating)
			{
				Displayer.PlayEffectAnimation(0, new string[]{"fire", "cannon"});
				Displayer.PlayEffectAnimation(1, new string[]{"firehighlight", null});
				RumbleManager.Instance.Rumble(0.4f, 0f, 0.2f);
			}
		}
		else
		{
			// A particle that already has a direction is coming from somewhere else, and the
			// cannon blocks it.
			particle.Fizzle();

			if (playSounds)
				Displayer.PlayCollisionSound(particle);
		}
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

	/// <summary>
	/// The cannon overrides the displayer type to Transparent, so its background shows through
	/// under the coloured and transparent effect layers.
	/// </summary>
	public override DisplayerType DisplayerType
	{
		get
		{
			return DisplayerType.Transparent;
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
		return new CannonTile(TileData);
	}
}
