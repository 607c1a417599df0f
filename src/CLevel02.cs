/// <summary>
/// The second level: a red laser lets only the red particles through, and a breakable wall takes
/// four hits.
/// </summary>
public class CLevel02 : LevelDefinition
{
	public CLevel02()
	{
		Id = "c02";
		Music = new EightBitL3Music();
		BgColor = ColorUtil.FromRGB256(40f, 16f, 24f);
		Map = new[]
		{
			"..E...E..",
			"..R...B..",
			".........",
			"-........",
			"r.......|",
			".........",
			"......^.."
		};
		Legend = new[] { "r Cannon Right Red", "R Laser Red" };
		Pieces = "ForwardReflector 1 HorizontalReflector 1 VerticalReflector 1";
	}
}
