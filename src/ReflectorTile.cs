/*
 * Shared collision handling for mirror tiles: each subclass supplies ReflectParticle, and
 * HandleParticleCollision sends the particle the returned way or fizzles it on None. The hit
 * animation and rumble are skipped while simulating; the sound depends only on playSounds.
 */
using UnityEngine;

/// <summary>
/// A base for all reflector tile types that reflect particles that bounce off of them
/// </summary>
public abstract class ReflectorTile : TileBase
{
	private bool _isSimulating;
	protected abstract TileDirection ReflectParticle(TileDirection particleDirection);

	public ReflectorTile(TileData tileData) : base(tileData)
	{
	}

	private static readonly DisplayerType[] EFFECT_LAYERS = new DisplayerType[1];

	public override void Initialize()
	{
		Displayer.PlayEffectAnimation("default");
	}

	public override void HandleParticleCollision(IParticle particle, bool playSounds)
	{
		TileDirection newDirection = ReflectParticle(particle.Direction);
		// None from ReflectParticle means the mirror does not reflect this direction, so the
		// particle is removed instead of moved.
		if (newDirection == TileDirection.None)
			particle.Fizzle();
		else
			particle.StartMove(newDirection);

		if (!_isSimulating)
		{
			Displayer.PlayEffectAnimation(new string[]{"hit", "default"});
			RumbleManager.Instance.Rumble(0f, 1f, 0.1f);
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
}
