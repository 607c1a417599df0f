using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// A level made from plain text rows, one character a cell; local level files hold the same fields.
/// </summary>
[XmlRoot("Level")]
public class LevelDefinition : ILevelDefinition
{
	/// <summary>
	/// Each entry is a character, then the words of its tile: a TileType and any TileDirection,
	/// TileColor, TileGateType and TileSwitchType. A level's Legend adds to these.
	/// </summary>
	private static readonly string[] DEFAULT_LEGEND =
	{
		"# Wall", "E Exit", "B Breakable", "/ Reflector", "- StraightReflector Left", "| StraightReflector",
		"^ Cannon Up", "> Cannon Right", "v Cannon Down", "< Cannon Left"
	};

	public LevelDefinition()
	{
		Music = new GroovyMusic();
		BgColor = ColorUtil.FromRGB256(20f, 24f, 48f);
		EffectColors = new[] { Color.white, Color.white, Color.white, Color.white };
		FloorStyle = "default";
		Legend = new string[0];
		Pieces = "";
	}

	public string Id { get; set; }

	[XmlIgnore]
	public IMusic Music { get; set; }

	public Color BgColor { get; set; }
	public Color[] EffectColors { get; set; }
	public string FloorStyle { get; set; }

	/// <summary>
	/// The rows of the board from the top, each character a cell from the left; '.' is a floor, and
	/// every cell has a floor under it.
	/// </summary>
	public string[] Map { get; set; }

	public string[] Legend { get; set; }

	/// <summary>
	/// The pieces the player may place: a tile class name without "Tile", then a count, and so on.
	/// </summary>
	public string Pieces { get; set; }

	public void Load(AudioManager audioManager)
	{
		Music.Load(audioManager);
	}

	public Level CreateLevel()
	{
		Dictionary<char, TileData> legend = new Dictionary<char, TileData>();
		foreach (string entry in DEFAULT_LEGEND)
			legend[entry[0]] = ParseTileData(entry.Substring(1));
		foreach (string entry in Legend)
			legend[entry[0]] = ParseTileData(entry.Substring(1));

		Level level = new Level(this, Map[0].Length, Map.Length);
		Layer floor = new Layer(level.Width, level.Height);
		Layer tiles = new Layer(level.Width, level.Height);
		for (int col = 0; col < level.Height; col++)
		{
			for (int row = 0; row < level.Width; row++)
			{
				floor.Tiles[row, col] = new FloorTile(new TileData());
				if (Map[col][row] != '.')
					tiles.Tiles[row, col] = CreateTile(legend[Map[col][row]]);
			}
		}
		level.Layers.Add(floor);
		level.Layers.Add(tiles);

		string[] words = Pieces.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i + 1 < words.Length; i += 2)
			level.Pieces.Add(new LevelPiece { Tile = (ITile)Activator.CreateInstance(Type.GetType(words[i] + "Tile")), Count = int.Parse(words[i + 1]) });
		return level;
	}

	private static TileData ParseTileData(string words)
	{
		TileData data = new TileData();
		foreach (string word in words.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
		{
			TileType type;
			TileDirection direction;
			TileColor color;
			TileGateType gateType;
			if (Enum.TryParse(word, out type))
				data.Type = type;
			else if (Enum.TryParse(word, out direction))
				data.Direction = direction;
			else if (Enum.TryParse(word, out color))
				data.Color = color;
			else if (Enum.TryParse(word, out gateType))
				data.GateType = gateType;
			else
				data.SwitchType = (TileSwitchType)Enum.Parse(typeof(TileSwitchType), word);
		}
		return data;
	}

	private static ITile CreateTile(TileData data)
	{
		switch (data.Type)
		{
		case TileType.Wall:
			return new WallTile(data);
		case TileType.Cannon:
			return new CannonTile(data);
		case TileType.Exit:
			return new ExitTile(data);
		case TileType.Reflector:
			return new ForwardReflectorTile(data);
		case TileType.StraightReflector:
			// A straight reflector lying left to right is the horizontal one.
			if (data.Direction == TileDirection.Left || data.Direction == TileDirection.Right)
				return new HorizontalReflectorTile(data);
			return new VerticalReflectorTile(data);
		case TileType.Portal:
			return new PortalTile(data);
		case TileType.Breakable:
			return new BreakableTile(data);
		case TileType.Laser:
			return new LaserTile(data);
		case TileType.Switch:
			return new SwitchTile(data);
		case TileType.SwitchGate:
			return new SwitchGateTile(data);
		default:
			return new FloorTile(data);
		}
	}
}
