using System.Linq;
using UnityEngine;

/// <summary>
/// A tile type that will open and close any SwitchGate tiles of the same color that it receives collisions from.
/// </summary>
public class SwitchTile : TileBase
{
	private bool _isSimulating;

	public SwitchTile(TileData tileData) : base(tileData)
	{
	}

	private static readonly DisplayerType[] EFFECT_LAYERS = new DisplayerType[]
	{
		DisplayerType.Coloured,
		DisplayerType.Transparent
	};

	/// <summary>
	/// Priority 10 puts the switch above tiles that use 0, such as ExitTile.
	/// </summary>
	public override int Priority
	{
		get
		{
			return 10;
		}
	}

	public override void Initialize()
	{
		Displayer.ShowBackground("default");
		Displayer.PlayEffectAnimation(0, "switch");
	}

	public override void HandleParticleCollision(IParticle particle, bool playSounds)
	{
		// The switch always consumes the particle, whether or not any gate is found.
		particle.Fizzle();

		// @NOTE: only SwitchGates of the same color on ALL layers are activated by this switch.
		Level level = Displayer.LevelPlayer.Level;
		// Gates on every layer are searched, not only the switch's own layer.
		for (int d = 0; d < level.Layers.Count; d++)
		{
			Layer layer = level.Layers[d];
			for (int row = 0; row < level.Width; row++)
			{
				for (int col = 0; col < level.Height; col++)
				{
					SwitchGateTile tile = layer.Tiles[row, col] as SwitchGateTile;
					// Is a valid switch trigger target (same color!).
					if (tile != null && tile.TileData.Color == TileData.Color)
					{
						if (_isSimulating)
						{
							// While simulating, each gate is registered and put into simulation
							// before Activate, so its state is saved before it changes and
							// restored later.
							Displayer.AddTileToSimulation(tile);
							tile.StartSimulation();
						}

						// Activate is called once per matching gate for each hit, so with several
						// same-coloured switches AllPressed counters climb with every hit.
						tile.Activate(this);
					}
				}
			}
		}
		
		if (!_isSimulating)
		{
			Displayer.PlayEffectAnimation(0, new string[]{"hit", "switch"});
			Displayer.PlayEffectAnimation(1, new string[]{"hithighlight", null});
			RumbleManager.Instance.Rumble(0, 0.5f, 0.2f);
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
		return new SwitchTile(TileData);
	}
}
