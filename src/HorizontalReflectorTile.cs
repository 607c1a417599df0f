/*
 * Reflects only vertical movement, sending Up back as Down and Down as Up; ReflectorTile moves the
 * particle in the returned direction.
 */
using System;
using UnityEngine;

/// <summary>
/// A reflector tile type whose default shape is -, rotated.
/// </summary>
public class HorizontalReflectorTile : ReflectorTile
{
	/// <summary>
	/// The default TileData is a StraightReflector with Direction Left.
	/// </summary>
	public HorizontalReflectorTile() : this(TILE_DATA) {}
	public HorizontalReflectorTile(TileData tileData) : base(tileData)
	{
	}

	private static readonly TileData TILE_DATA = new TileData()
	{
		Type = TileType.StraightReflector,
		Direction = TileDirection.Left
	};

	protected override TileDirection ReflectParticle(TileDirection particleDirection)
	{
		switch (particleDirection)
		{
		case TileDirection.Up:
			return TileDirection.Down;
		case TileDirection.Down:
			return TileDirection.Up;
		// Left and Right give None, so a sideways particle fizzles.
		default:
			return TileDirection.None;
		}
	}

	public override ITile Clone()
	{
		return new HorizontalReflectorTile(TileData);
	}
}
