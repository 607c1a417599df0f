/// <summary>
/// A cell position: x is the row index, y the column index.
/// </summary>
public struct IntVector2
{
	public int x;
	public int y;

	public IntVector2(int x, int y)
	{
		this.x = x;
		this.y = y;
	}
}
