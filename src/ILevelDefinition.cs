using UnityEngine;

/// <summary>
/// The definition of a level: its id, look, music and tiles.
/// </summary>
public interface ILevelDefinition
{
	string Id { get; }
	IMusic Music { get; }
	Color BgColor { get; }
	/// <summary>
	/// The four corner colours of the noise square effect.
	/// </summary>
	Color[] EffectColors { get; }
	/// <summary>
	/// The background of the level's floor tiles.
	/// </summary>
	string FloorStyle { get; }
	/// <summary>
	/// Loads the level's sounds.
	/// </summary>
	void Load(AudioManager audioManager);
	/// <summary>
	/// Creates a fresh model of the level.
	/// </summary>
	Level CreateLevel();
}
