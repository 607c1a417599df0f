using UnityEngine;

/// <summary>
/// A breakable tile type that will get a hit for every particle that collides with it until it breaks.
/// </summary>
public class BreakableTile : TileBase
{
	/// <summary>
	/// Every breakable tile starts with four hits; the constructor ignores TileData for this count.
	/// </summary>
	private int _startingHits;
	private int _hits;

	private bool _isSimulating;
	private int _savedHits;

	public BreakableTile(TileData tileData) : base(tileData)
	{
		_startingHits = 4;
		_hits = _startingHits;
	}
	
	/// <summary>
	/// How many more this breakable walltile can be hit before being destroyed.
	/// </summary>
	public int Hits
	{
		get
		{
			return _hits;
		}
	}

	private static readonly DisplayerType[] EFFECT_LAYERS = new DisplayerType[1];

	public override void Initialize()
	{
		// The animation name carries the remaining hit count, so with 4 hits it is "default4h",
		// and a name must exist for every count from 4 down to 0.
		Displayer.PlayEffectAnimation("default" + _hits + "h");
	}

	public override void HandleParticleCollision(IParticle particle, bool playSounds)
	{
		// Once hits reach zero the tile lets particles pass straight through, just as a floor tile
		// does.
		if (_hits > 0)
		{
			// The decrement happens before the animation, so "hit" + (_hits+1) names the hit count
			// the particle just struck, e.g. going from 3 to 2 plays "hit3" and then "default2h".
			_hits--;
			particle.Fizzle();
			
			if (!_isSimulating)
			{
				Displayer.PlayEffectAnimation(new string[]{"hit" + (_hits+1), "default" + _hits + "h"});
				RumbleManager.Instance.Rumble(0.5f, 0.7f, 0.2f);
			}
			
			if (playSounds)
				Displayer.PlayCollisionSound(particle);
		}
		else
			particle.StartMove(particle.Direction);
	}

	public override void StartSimulation()
	{
		if (!_isSimulating)
		{
			_isSimulating = true;
			
			// The nested check keeps a second StartSimulation from overwriting the saved count
			// with one that was already changed by the simulation.
			_savedHits = _hits;
		}
	}

	public override void EndSimulation()
	{
		if (_isSimulating)
		{
			_isSimulating = false;

			_hits = _savedHits;
		}
	}

	public override bool IsClear
	{
		get
		{
			return _hits == 0;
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
		return new BreakableTile(TileData);
	}
}
