/// <summary>
/// A bonus level: two portals carry the middle cannon's particles over the wall, and the gate opens
/// once both yellow switches are hit.
/// </summary>
public class BLevel08 : LevelDefinition
{
	public BLevel08()
	{
		Id = "b08";
		FloorStyle = "bonus";
		Map = new[]
		{
			"....E....",
			"....G....",
			".........",
			"#########",
			".........",
			"S.......S",
			".........",
			".........",
			"^...^...^"
		};
		Legend = new[] { "S Switch Yellow", "G SwitchGate Yellow StartsClosed AllPressed" };
		Pieces = "Portal 2";
	}
}
