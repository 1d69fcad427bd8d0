using UnityEngine;
using QuavaRix;
using Vector2 = UnityEngine.Vector2;

/// <summary>
/// Conversions between the protocol's position structs and the engine's and grid's types.
/// </summary>
public static class VectorExtensions
{
    public static Vector2 ToUnityVector2(this Vector2f v)
    {
        return new Vector2(v.X, v.Y);
    }

    public static Vector2f ToProtocolVector2(this Vector2 v)
    {
        return new Vector2f { X = v.x, Y = v.y };
    }

    public static GridPos ToGridPos(this GrPos pos)
    {
        return new GridPos(pos.X, pos.Y);
    }

    public static GrPos ToProtocolPos(this GridPos gridPos)
    {
        return new GrPos { X = (short)gridPos.gridX, Y = (short)gridPos.gridY };
    }
}
