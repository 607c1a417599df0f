/*
 * Maps a particle's direction to its reflected one, swapping Up with Right and Down with Left;
 * ReflectorTile.HandleParticleCollision then moves the particle that way.
 */
using System;
using UnityEngine;

/// <summary>
/// A reflector tile type whose default shape is \, rotated.
/// </summary>
public class ForwardReflectorTile : ReflectorTile
{
	/// <summary>
	/// Without arguments, a shared default TileData of type Reflector is used.
	/// </summary>
	public ForwardReflectorTile() : this(TILE_DATA) {}
	public ForwardReflectorTile(TileData tileData) : base(tileData)
	{
	}

	private static readonly TileData TILE_DATA = new TileData()
	{
		Type = TileType.Reflector
	};

	protected override TileDirection ReflectParticle(TileDirection particleDirection)
	{
		switch (particleDirection)
		{
		case TileDirection.Up:
			return TileDirection.Right;
		case TileDirection.Right:
			return TileDirection.Up;
		case TileDirection.Down:
			return TileDirection.Left;
		case TileDirection.Left:
			return TileDirection.Down;
		// None makes the base class fizzle the particle.
		default:
			return TileDirection.None;
		}
	}

	public override ITile Clone()
	{
		return new ForwardReflectorTile(TileData);
	}
}
