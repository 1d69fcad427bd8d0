/*
 * Defines map-grid primitives. A Grid cell keeps its coordinates plus bit flags for terrain,
 * per-direction edges and occupants, and IsWalkable combines them. GridPos is an integer cell
 * coordinate, built by rounding logic positions, that can be measured and rotated. GridRect is an
 * inclusive integer rectangle used for containment and overlap tests.
 */
using UnityEngine;

#region Grid
public class Grid
{
    /// <summary>
    /// Coordinates are stored as short, so constructor values outside -32768..32767 wrap when cast.
    /// </summary>
    private short x;
    private short y;
    GridAttributes gridAttr;
    private const int ShiftForBlocked = 0;
    private const int ShiftForWallMountable = 4;
    /// <summary>
    /// Packs per-direction edge flags: direction bits for Blocked sit unshifted and those for
    /// WallMountable are shifted left by 4, so the two sets stay apart only while direction values
    /// fit in four bits.
    /// </summary>
    uint edgeAttr;
    GridOccupants occupant;

    public Grid(int gridX, int gridY, GridAttributes attr)
    {
        x = (short)gridX;
        y = (short)gridY;
        gridAttr = attr;
    }

    public Grid(int gridX, int gridY)
    {
        x = (short)gridX;
        y = (short)gridY;
        gridAttr = GridAttributes.None;
    }

    public int GridX { get { return x; } }
    public int GridY { get { return y; } }

    public GridAttributes MatrialAttribute { get { return gridAttr & GridAttributes.MatMask; } }
    public void SetGridAttribute(GridAttributes attr)
    {
        // ORs flags in; nothing in this class clears grid attributes once set.
        gridAttr |= attr;
    }

    public bool TestGridAttribute(GridAttributes attr)
    {
        // True if any of the given flags is set, not only when all of them are.
        return (gridAttr & attr) != 0;
    }

    public void SetEdgeAttribute(QuavaRix.Blueprint.Direction dir, EdgeAttributes attr)
    {
        if ((attr & EdgeAttributes.Blocked) != 0)
        {
            edgeAttr |= (uint)dir << ShiftForBlocked;
        }

        if ((attr & EdgeAttributes.WallMountable) != 0)
        {
            edgeAttr |= (uint)dir << ShiftForWallMountable;
        }
    }

    public bool TestEdgeAttribute(QuavaRix.Blueprint.Direction dir, EdgeAttributes attr)
    {
        uint mask = 0;
        if ((attr & EdgeAttributes.Blocked) != 0)
        {
            mask |= (uint)dir << ShiftForBlocked;
        }

        if ((attr & EdgeAttributes.WallMountable) != 0)
        {
            mask |= (uint)dir << ShiftForWallMountable;
        }

        // Passing both Blocked and WallMountable returns true if either one is set for dir.
        return (edgeAttr & mask) != 0;
    }

    public bool HasOccupant()
    {
        return occupant != GridOccupants.None;
    }

    public void SetOccupant(GridOccupants occu)
    {
        occupant |= occu;
    }

    public void UnsetOccupant(GridOccupants occu)
    {
        // Clears only the given occupant bits; other bits stay, so HasOccupant can remain true.
        occupant &= ~occu;
    }

    public bool TestOccupant(GridOccupants occu)
    {
        return (occupant & occu) != 0;
    }

    public bool IsWalkable()
    {
        // A walkable cell needs the terrain flag and no PathObstacle occupant; other occupants do
        // not block it.
        return TestGridAttribute(GridAttributes.Walkable) && (TestOccupant(GridOccupants.PathObstacle) == false);
    }
}
#endregion

public struct GridPos
{
    public int gridX;
    public int gridY;
    public GridPos(int gridx, int gridy)
    {
        gridX = gridx;
        gridY = gridy;
    }
    public GridPos(Vector2 logic_pos)
    {
        // Mathf.RoundToInt rounds halves to even, e.g. (1.5, 2.5) becomes (2, 2).
        gridX = Mathf.RoundToInt(logic_pos.x);
        gridY = Mathf.RoundToInt(logic_pos.y);
    }
    public float Distance(GridPos pos)
    {
        // Euclidean distance, e.g. (0,0) to (3,4) gives 5.
        return Mathf.Sqrt((gridX - pos.gridX) * (gridX - pos.gridX) + (gridY - pos.gridY) * (gridY - pos.gridY));
    }

    public bool Equals(GridPos p)
    {
        return p.gridX == this.gridX && p.gridY == this.gridY;
    }

    public int GetHashCode(GridPos p)
    {
        // Packs y into the upper 16 bits, e.g. (3,2) gives 3 + 131072 = 131075.
        return p.gridX + (p.gridY << 16);
    }

    public void Rotate(float radAngle)
    {
        // Rotates counterclockwise around the origin by radians, then rounds, e.g. (1,0) by π/2
        // gives (0,1) even though cos leaves a tiny residue.
        float newGridX = gridX * Mathf.Cos(radAngle) - gridY * Mathf.Sin(radAngle);
        float newGridY = gridX * Mathf.Sin(radAngle) + gridY * Mathf.Cos(radAngle);
        gridX = Mathf.RoundToInt(newGridX);
        gridY = Mathf.RoundToInt(newGridY);
    }
}

public struct GridRect
{
    public int xMin;
    public int xMax;
    public int yMin;
    public int yMax;

    public GridRect(int xMin, int xMax, int yMin, int yMax)
    {
        this.xMin = xMin;
        this.xMax = xMax;
        this.yMin = yMin;
        this.yMax = yMax;
    }

    public int sizeX
    {
        get
        {
            // Bounds are inclusive, so xMin 2 and xMax 5 give 4 cells.
            return Mathf.Abs(xMax - xMin + 1);
        }
    }

    public int sizeY
    {
        get
        {
            return Mathf.Abs(yMax - yMin + 1);
        }
    }

    /// <summary>
    /// True when the argument lies wholly inside this rectangle, edges included; e.g. 0..10
    /// contains 2..5.
    /// </summary>
    public bool IsInRect(GridRect rect)
    {
        // 左側のX軸値が範囲外なら
        if (xMin > rect.xMin) return false;
        // 右側のX軸値が範囲外なら
        if (xMax < rect.xMax) return false;
        // 上側のZ軸値が範囲外なら
        if (yMin > rect.yMin) return false;
        // 下側のZ軸値が範囲外なら
        if (yMax < rect.yMax) return false;

        return true;
    }

    public bool IsIntersect(GridRect rect)
    {
        // Inclusive overlap: ranges 0..2 and 2..4 touch at 2 and count as intersecting.
        return rect.xMin <= xMax && xMin <= rect.xMax && rect.yMin <= yMax && yMin <= rect.yMax;
    }

    /// <summary>
    /// pos is not rounded, so an x of 5.3 against xMax 5 is outside.
    /// </summary>
    public bool IsInRectPos(Vector2 pos)
    {
        // 左側のX軸値が範囲外なら
        if (xMin > pos.x) return false;
        // 右側のX軸値が範囲外なら
        if (xMax < pos.x) return false;
        // 上側のZ軸値が範囲外なら
        if (yMin > pos.y) return false;
        // 下側のZ軸値が範囲外なら
        if (yMax < pos.y) return false;

        return true;
    }
}
