/*
 * Reflects only horizontal movement, sending Left back as Right and Right as Left; ReflectorTile
 * moves the particle in the returned direction.
 */
using System;
using UnityEngine;

/// <summary>
/// A reflector tile type whose default shape is |
/// </summary>
public class VerticalReflectorTile : ReflectorTile
{
	public VerticalReflectorTile() : this(TILE_DATA) {}
	public VerticalReflectorTile(TileData tileData) : base(tileData)
	{
	}

	/// <summary>
	/// The default TileData is a StraightReflector with no Direction assigned.
	/// </summary>
	private static readonly TileData TILE_DATA = new TileData()
	{
		Type = TileType.StraightReflector
	};

	protected override TileDirection ReflectParticle(TileDirection particleDirection)
	{
		switch (particleDirection)
		{
		case TileDirection.Left:
			return TileDirection.Right;
		case TileDirection.Right:
			return TileDirection.Left;
		// Vertical movement gives None, so such particles fizzle.
		default:
			return TileDirection.None;
		}
	}

	public override ITile Clone()
	{
		return new VerticalReflectorTile(TileData);
	}
}
