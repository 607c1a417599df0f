/// <summary>
/// The first level, laid out for the tutorial: one piece at (2,6) turns the cannon's particle
/// towards the reflector that sends it to the exit.
/// </summary>
public class CLevel01 : LevelDefinition
{
	public CLevel01()
	{
		Id = "c01";
		EffectColors = new[] { ColorUtil.FromRGB256(255f, 80f, 80f), ColorUtil.FromRGB256(255f, 200f, 60f), ColorUtil.FromRGB256(80f, 160f, 255f), ColorUtil.FromRGB256(120f, 255f, 120f) };
		Map = new[]
		{
			"......E.",
			"........",
			"........",
			"........",
			"........",
			"........",
			"....../.",
			".......#",
			"........",
			"........",
			"........",
			"........",
			"..^....."
		};
		Pieces = "ForwardReflector 1";
	}
}
