/// <summary>
/// The settings of a tile, as a level describes it.
/// </summary>
public class TileData
{
	public TileType Type { get; set; }
	public TileDirection Direction { get; set; }
	public TileColor Color { get; set; }
	public TileGateType GateType { get; set; }
	public TileSwitchType SwitchType { get; set; }
}

public enum TileType
{
	Floor,
	Wall,
	Cannon,
	Exit,
	Reflector,
	StraightReflector,
	Portal,
	Breakable,
	Laser,
	Switch,
	SwitchGate
}

/// <summary>
/// Up is towards row 0 of the board, Left towards column 0.
/// </summary>
public enum TileDirection
{
	None,
	Up,
	Right,
	Down,
	Left
}

public enum TileColor
{
	White,
	Red,
	Green,
	Blue,
	Yellow
}

public enum TileGateType
{
	StartsClosed,
	StartsOpen
}

public enum TileSwitchType
{
	Regular,
	ReverseRegular,
	Toggles,
	AllPressed
}

/// <summary>
/// How a tile's background or effect layer is drawn.
/// </summary>
public enum DisplayerType
{
	Plain,
	Coloured,
	Transparent
}
