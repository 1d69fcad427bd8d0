/// <summary>
/// Coordinate system that can be used in your layout.
/// </summary>

public enum Pivot
{
	/// <summary>
	/// Declared row by row, so value = row * 3 + column. Center is 1 * 3 + 1 = 4.
	/// </summary>
	TopLeft,
	Top,
	TopRight,
	Left,
	Center,
	Right,
	BottomLeft,
	Bottom,
	BottomRight,
}
