using System.Collections.Generic;
using UnityEngine;
using QuavaRix.Blueprint;

/// <summary>
/// The game's geometry. Logic positions are 2D in grid units: logic (x, y) is the world's (x, z),
/// one unit a cell, and grid positions are logic positions rounded to the nearest cell. Heights come
/// from rays cast down onto the colliders of a layer mask. Angles are yaw in degrees, clockwise from
/// logic +y (north): north 0, east 90, south 180, west 270.
/// </summary>
public static partial class MathFunctions
{
    /// <summary>
    /// Height rays start this high over the point and reach one unit under zero height.
    /// </summary>
    private const float RaycastTop = 39f;
    private const float RaycastRange = 40f;

    /// <summary>
    /// Character height queries that find no surface answer this; callers read -30 or lower as no
    /// surface.
    /// </summary>
    public const float NoHeight = -100f;

    public static Vector2 GetLogicPosByPhysicPos(bool isOutdoor, Vector3 physicPos)
    {
        return new Vector2(physicPos.x, physicPos.z);
    }

    public static Vector3 GetWorldPhysicPosByLogicPos(bool isOutdoor, Vector2 logicPos, float height = 0f)
    {
        return new Vector3(logicPos.x, height, logicPos.y);
    }

    public static GridPos GetGridPosByLogicPos(Vector2 logicPos)
    {
        return new GridPos(logicPos);
    }

    public static Vector2 GetLogicPosByGridPos(GridPos gridPos)
    {
        return new Vector2(gridPos.gridX, gridPos.gridY);
    }

    public static GridPos GetGridPosByPhysicPos(bool isOutdoor, Vector3 physicPos)
    {
        return GetGridPosByLogicPos(GetLogicPosByPhysicPos(isOutdoor, physicPos));
    }

    public static Vector3 GetWorldPhysicPosByGridPos(bool isOutdoor, GridPos gridPos, float height)
    {
        return GetWorldPhysicPosByLogicPos(isOutdoor, GetLogicPosByGridPos(gridPos), height);
    }

    /// <summary>
    /// The grid cell under a dragged point. The dragged object keeps its cell until the point is
    /// more than DragHysteresis cells away from that cell's centre, so it does not flicker on a
    /// cell border.
    /// </summary>
    public static GridPos GetDragGridPos(bool isOutdoor, GridPos currentGridPos, Vector3 dragPhysicPos)
    {
        Vector2 logicPos = GetLogicPosByPhysicPos(isOutdoor, dragPhysicPos);
        if (Mathf.Abs(logicPos.x - currentGridPos.gridX) <= DragHysteresis && Mathf.Abs(logicPos.y - currentGridPos.gridY) <= DragHysteresis)
        {
            return currentGridPos;
        }
        return GetGridPosByLogicPos(logicPos);
    }

    private const float DragHysteresis = 0.6f;

    /// <summary>
    /// The height of the highest collider of the mask at the logic position; 0 where there is none.
    /// </summary>
    public static float GetRaycastHeightByLogicPos(bool isOutdoor, Vector2 logicPos, int layerMask)
    {
        RaycastHit hit;
        if (Physics.Raycast(GetWorldPhysicPosByLogicPos(isOutdoor, logicPos, RaycastTop), Vector3.down, out hit, RaycastRange, layerMask))
        {
            return hit.point.y;
        }
        return 0f;
    }

    /// <summary>
    /// As above, but the colliders of ignoreObject (and of its children) are passed over, so an
    /// object does not stand on itself.
    /// </summary>
    public static float GetRaycastHeightByLogicPos(bool isOutdoor, Vector2 logicPos, int layerMask, GameObject ignoreObject)
    {
        float height = 0f;
        bool found = false;
        foreach (RaycastHit hit in Physics.RaycastAll(GetWorldPhysicPosByLogicPos(isOutdoor, logicPos, RaycastTop), Vector3.down, RaycastRange, layerMask))
        {
            if (ignoreObject != null && hit.collider.transform.IsChildOf(ignoreObject.transform))
            {
                continue;
            }
            if (!found || hit.point.y > height)
            {
                height = hit.point.y;
                found = true;
            }
        }
        return height;
    }

    public static float GetRaycastHeightByGridPos(bool isOutdoor, GridPos gridPos, int layerMask)
    {
        return GetRaycastHeightByLogicPos(isOutdoor, GetLogicPosByGridPos(gridPos), layerMask);
    }

    public static float GetRaycastHeightByPhysicPos(bool isOutdoor, Vector3 physicPos, int layerMask)
    {
        return GetRaycastHeightByLogicPos(isOutdoor, GetLogicPosByPhysicPos(isOutdoor, physicPos), layerMask);
    }

    public static Vector3 GetRayCastPhysicPosByLogicPos(bool isOutdoor, Vector2 logicPos, int layerMask)
    {
        return GetWorldPhysicPosByLogicPos(isOutdoor, logicPos, GetRaycastHeightByLogicPos(isOutdoor, logicPos, layerMask));
    }

    public static Vector3 GetRayCastPhysicPosByGridPos(bool isOutdoor, GridPos gridPos, int layerMask)
    {
        return GetRayCastPhysicPosByLogicPos(isOutdoor, GetLogicPosByGridPos(gridPos), layerMask);
    }

    public static Vector3 GetRayCastPhysicPosByPhysicPos(bool isOutdoor, Vector3 physicPos, int layerMask)
    {
        return GetRayCastPhysicPosByLogicPos(isOutdoor, GetLogicPosByPhysicPos(isOutdoor, physicPos), layerMask);
    }

    /// <summary>
    /// The ground height under a world position.
    /// </summary>
    public static float GetWorldHeightByPhysicPos(bool isOutdoor, Vector3 physicPos)
    {
        return GetRaycastHeightByPhysicPos(isOutdoor, physicPos, LayerDef.maskForGroundHeight);
    }

    /// <summary>
    /// The surface a character of the given size stands on: the highest collider of the mask at
    /// most one character size above its current height, the colliders of the character's own
    /// object left out; NoHeight when there is none.
    /// </summary>
    public static float GetCharacterHeightByLogicPos(bool isOutdoor, Vector2 logicPos, float currentHeight, float characterSize, int layerMask, GameObject self = null)
    {
        Vector3 origin = GetWorldPhysicPosByLogicPos(isOutdoor, logicPos, currentHeight + characterSize);
        float range = characterSize - NoHeight + currentHeight;
        RaycastHit hit;
        while (range > 0f && Physics.Raycast(origin, Vector3.down, out hit, range, layerMask))
        {
            if (self == null || !hit.transform.IsChildOf(self.transform))
            {
                return hit.point.y;
            }
            // The character's own collider: go on from just under it.
            float step = origin.y - hit.point.y + 0.01f;
            origin.y -= step;
            range -= step;
        }
        return NoHeight;
    }

    public static float GetCharacterHeightByPhysicPos(bool isOutdoor, Vector3 physicPos, float characterSize, int layerMask)
    {
        return GetCharacterHeightByLogicPos(isOutdoor, GetLogicPosByPhysicPos(isOutdoor, physicPos), physicPos.y, characterSize, layerMask);
    }

    /// <summary>
    /// The horizontal unit direction from one world position toward another.
    /// </summary>
    public static Vector3 GetFrontDirByPhysicPos(bool isOutdoor, Vector3 fromPhysicPos, Vector3 toPhysicPos)
    {
        Vector3 dir = toPhysicPos - fromPhysicPos;
        dir.y = 0f;
        return dir.normalized;
    }

    /// <summary>
    /// The yaw of a world direction.
    /// </summary>
    public static float GetAngle(Vector3 direction)
    {
        return (Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg + 360f) % 360f;
    }

    /// <summary>
    /// The yaw that looks from one logic position to another.
    /// </summary>
    public static float GetTargetAngle(Vector2 fromLogicPos, Vector2 toLogicPos)
    {
        Vector2 dir = toLogicPos - fromLogicPos;
        return GetAngle(new Vector3(dir.x, 0f, dir.y));
    }

    /// <summary>
    /// The angle in degrees, counter-clockwise, from the axis to the direction from one screen point
    /// to another.
    /// </summary>
    public static float GetTargetAngle2D(Vector2 fromPos, Vector2 toPos, Vector2 axis)
    {
        Vector2 dir = toPos - fromPos;
        return Mathf.Atan2(axis.x * dir.y - axis.y * dir.x, axis.x * dir.x + axis.y * dir.y) * Mathf.Rad2Deg;
    }

    /// <summary>
    /// Undefined faces south, as objects are placed by default.
    /// </summary>
    public static float GetAngleFromDirection(Direction direction)
    {
        switch (direction)
        {
            case Direction.North: return 0f;
            case Direction.East: return 90f;
            case Direction.West: return 270f;
        }
        return 180f;
    }

    /// <summary>
    /// The direction nearest to a yaw.
    /// </summary>
    public static Direction GetDirectionFromAngle(float angle)
    {
        switch (Mathf.RoundToInt(((angle % 360f) + 360f) % 360f / 90f) % 4)
        {
            case 0: return Direction.North;
            case 1: return Direction.East;
            case 2: return Direction.South;
        }
        return Direction.West;
    }

    /// <summary>
    /// The next direction of a placed object's turn: south, west, north, east, and south again.
    /// </summary>
    public static Direction GetNextDirection(Direction direction)
    {
        switch (direction)
        {
            case Direction.West: return Direction.North;
            case Direction.North: return Direction.East;
            case Direction.East: return Direction.South;
        }
        return Direction.West;
    }

    /// <summary>
    /// The one-cell grid step that the direction faces.
    /// </summary>
    public static Vector2 GetGridOffsetFromDirection(Direction direction)
    {
        switch (direction)
        {
            case Direction.North: return new Vector2(0f, 1f);
            case Direction.East: return new Vector2(1f, 0f);
            case Direction.West: return new Vector2(-1f, 0f);
            case Direction.South: return new Vector2(0f, -1f);
        }
        return Vector2.zero;
    }

    /// <summary>
    /// A world offset turned from an object's own frame to its facing.
    /// </summary>
    public static Vector3 RotateOffset(Direction direction, Vector3 offset)
    {
        return Quaternion.Euler(0f, GetAngleFromDirection(direction), 0f) * offset;
    }

    public static Vector2 RotateOffset(Direction direction, Vector2 offset)
    {
        Vector3 rotated = RotateOffset(direction, new Vector3(offset.x, 0f, offset.y));
        return new Vector2(rotated.x, rotated.z);
    }

    /// <summary>
    /// The logic position of an object's pivot: its grid cell moved by the pivot offset turned to
    /// its facing.
    /// </summary>
    public static Vector2 GetPivotPos(float gridX, float gridY, Direction direction, Vector2 pivotOffset)
    {
        return new Vector2(gridX, gridY) + RotateOffset(direction, pivotOffset);
    }

    /// <summary>
    /// Where on the line from a to b the point p is nearest: 0 at a, 1 at b, beyond them outside.
    /// </summary>
    public static float GetNearestPointFactor(Vector2 a, Vector2 b, Vector2 p)
    {
        Vector2 ab = b - a;
        return Vector2.Dot(p - a, ab) / ab.sqrMagnitude;
    }

    /// <summary>
    /// The point at t (0 to 1) of the quadratic curve from p0 to p2 pulled toward p1.
    /// </summary>
    public static Vector3 GetPointOnBezierCurve(Vector3 p0, Vector3 p1, Vector3 p2, float t)
    {
        float u = 1f - t;
        return u * u * p0 + 2f * u * t * p1 + t * t * p2;
    }

    /// <summary>
    /// The point of a waypoint path (logic x, y and height in z) at a time counted in waypoints:
    /// time 1.5 is half-way from the second waypoint to the third. Past the end the path starts
    /// over when looping and stays at the last waypoint otherwise.
    /// </summary>
    public static Vector3 CalculateSimpleWaypoint(List<Vector3> waypoints, int count, float time, bool loop)
    {
        if (count == 1)
        {
            return waypoints[0];
        }
        int segments = loop ? count : count - 1;
        if (loop)
        {
            time = ((time % segments) + segments) % segments;
        }
        else if (time >= segments)
        {
            return waypoints[count - 1];
        }
        int index = Mathf.Max(0, (int)time);
        return Vector3.Lerp(waypoints[index], waypoints[(index + 1) % count], time - index);
    }

    /// <summary>
    /// The floor of the base-2 logarithm: the index of the highest set bit; -1 for 0.
    /// </summary>
    public static int LogBase2(uint value)
    {
        int log = -1;
        while (value != 0)
        {
            value >>= 1;
            ++log;
        }
        return log;
    }

    /// <summary>
    /// LogBase2 of a flags value.
    /// </summary>
    public static int LogBase2<T>(T flags) where T : System.Enum
    {
        return LogBase2(System.Convert.ToUInt32(flags));
    }

    /// <summary>
    /// The value from start to end at t (0 to 1) along the tween's ease; types without an ease of
    /// their own are linear.
    /// </summary>
    public static float TweenCurve(LeanTweenType type, float start, float end, float t)
    {
        return start + (end - start) * Ease(type, Mathf.Clamp01(t));
    }

    private static float Ease(LeanTweenType type, float t)
    {
        switch (type)
        {
            case LeanTweenType.easeInQuad: return t * t;
            case LeanTweenType.easeOutQuad: return t * (2f - t);
            case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
            case LeanTweenType.easeInCubic: return t * t * t;
            case LeanTweenType.easeOutCubic: return 1f - Mathf.Pow(1f - t, 3f);
            case LeanTweenType.easeOutQuart: return 1f - Mathf.Pow(1f - t, 4f);
            case LeanTweenType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
            case LeanTweenType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
            case LeanTweenType.easeInExpo: return t == 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
            case LeanTweenType.easeOutExpo: return t == 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
        }
        return t;
    }
}
