using UnityEngine;
using QuavaRix.Blueprint;

/// <summary>
/// The cells an object covers.
/// </summary>
public static partial class MathFunctions
{
    /// <summary>
    /// The cells (inclusive) of an area of the given size on a grid cell, turned to its facing
    /// (east and west swap width and height) and moved by the turned pivot offset. An even side
    /// reaches one cell further below the cell than above it: a width of 2 at x 5 covers 4 and 5.
    /// </summary>
    public static GridRect GetGridRectBySize(int gridX, int gridY, Direction direction, QuavaRix.GrSize area, Vector2 pivotOffset)
    {
        bool turned = direction == Direction.East || direction == Direction.West;
        int width = turned ? area.Height : area.Width;
        int height = turned ? area.Width : area.Height;

        Vector2 offset = RotateOffset(direction, pivotOffset);
        int x = gridX + Mathf.RoundToInt(offset.x);
        int y = gridY + Mathf.RoundToInt(offset.y);

        int xMin = x - width / 2;
        int yMin = y - height / 2;
        return new GridRect(xMin, xMin + width - 1, yMin, yMin + height - 1);
    }

    public static GridRect GetGridRectBySize(int gridX, int gridY, Direction direction, QuavaRix.GrSize area, QuavaRix.Vector2f pivotOffset)
    {
        return GetGridRectBySize(gridX, gridY, direction, area, pivotOffset.ToUnityVector2());
    }
}
