using UnityEngine;

/// <summary>
/// A tile type that will block any particles that are not the same color as this one, with a unique effect. 
/// </summary>
public class LaserTile : TileBase
{
	private bool _isSimulating;

	public LaserTile(TileData tileData) : base(tileData)
	{
	}

	private static readonly DisplayerType[] EFFECT_LAYERS = new DisplayerType[]
	{
		DisplayerType.Coloured,
		DisplayerType.Transparent
	};

	public override void Initialize()
	{
		Displayer.PlayEffectAnimation("default");
	}

	public override void HandleParticleCollision(IParticle particle, bool playSounds)
	{
		// A particle passes only when its colour matches the laser's exactly; any other colour is
		// destroyed.
		if (particle.Color != TileData.Color)
		{
			particle.Fizzle();
			
			if (!_isSimulating)
				Displayer.PlayEffectAnimation(1, new string[]{"hit", null});
		}
		else
			particle.StartMove(particle.Direction);
		
		// The sound plays on both branches, including when the particle passes through.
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

	public override DisplayerType[] EffectLayers
	{
		get
		{
			return EFFECT_LAYERS;
		}
	}

	public override ITile Clone()
	{
		return new LaserTile(TileData);
	}
}
