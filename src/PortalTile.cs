using System;
using UnityEngine;

/// <summary>
/// A tile type that will send any particle it receives to the location of any other portal tile of the exact same color.
/// </summary>
public class PortalTile : TileBase
{
	private bool _isSimulating;

	public PortalTile(): this(TILE_DATA) {}
	public PortalTile(TileData tileData) : base(tileData)
	{
	}

	private static readonly TileData TILE_DATA = new TileData()
	{
		Type = TileType.Portal,
		Color = TileColor.Blue
	};

	private static readonly DisplayerType[] EFFECT_LAYERS = new DisplayerType[2];

	public override void Initialize()
	{
		Displayer.PlayEffectAnimation("default");
	}

	public override void HandleParticleCollision(IParticle particle, bool playSounds)
	{
		// A visible particle is arriving from the grid, while an invisible one is already waiting
		// at this portal as a teleport target.
		if (particle.IsVisible)
		{
			bool success = false;
			Level level = Displayer.LevelPlayer.Level;
			// Row runs over Width and col over Height, and AddedTiles is indexed [row, col] in
			// that order. The first matching portal in scan order wins, so with three
			// same-coloured portals, later ones are never reached from earlier ones.
			for (int row = 0; row < level.Width; row++)
			{
				for (int col = 0; col < level.Height; col++)
				{
					PortalTile portal = Displayer.LevelPlayer.AddedTiles[row, col] as PortalTile;

					// Is a valid portal target.
					if (portal != null && portal != this && portal.TileData.Color == TileData.Color)
					{
						// Actually teleport!
						particle.Teleport(portal.Displayer.Row, portal.Displayer.Column);
						particle.IsVisible = false;
						// The particle stays hidden at the target for two collisions, counted down
						// in the else branch below, before it moves again.
						particle.Counter = 2;

						success = true;
						break;
					}
				}

				// After escaping the outer loop.
				if (success)
					break;
			}

			// A portal with no partner of its colour destroys the particle.
			if (!success)
				particle.Fizzle();
			
			if (!_isSimulating)
			{
				Displayer.PlayEffectAnimation(1, new string[]{"hit", null});
				RumbleManager.Instance.Rumble(0f, 0.6f, 0.15f);
			}
			
			if (playSounds)
				Displayer.PlayCollisionSound(particle);
		}
		// We're the portal target.
		else
		{
			// When Counter goes 2 → 1 nothing happens; only on reaching 0 does the particle
			// reappear and keep its original direction.
			particle.Counter--;

			// All done invisible waiting in a portal. Become solid
			if (particle.Counter == 0)
			{
				particle.IsVisible = true;
				particle.StartMove(particle.Direction);
				
				if (!_isSimulating)
				{
					Displayer.PlayEffectAnimation(1, new string[]{"hit", null});
					RumbleManager.Instance.Rumble(0.4f, 0f, 0.15f);
				}
				
				if (playSounds)
					Displayer.PlayCollisionSound(particle);
			}
		}
	}

	/// <summary>
	/// Special helper for when forwarding particles from the portal target tile to somewhere else (can't use HandleParticleCollision for this)
	/// </summary>
	public void Teleport()
	{
		if (!_isSimulating)
			Displayer.PlayEffectAnimation(1, new string[]{"hit", null});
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
		return new PortalTile(TileData);
	}
}
