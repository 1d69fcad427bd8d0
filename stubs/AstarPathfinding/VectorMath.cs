// Stands in for the A* Pathfinding library: the line geometry the game uses.
using UnityEngine;

namespace Pathfinding
{
    public static class VectorMath
    {
        // Where the closest point of the infinite line through start and end lies: 0 at start, 1 at end.
        public static float ClosestPointOnLineFactor(Vector3 lineStart, Vector3 lineEnd, Vector3 point)
        {
            Vector3 dir = lineEnd - lineStart;
            float sqrLength = dir.sqrMagnitude;
            return sqrLength <= 0.000001f ? 0f : Vector3.Dot(point - lineStart, dir) / sqrLength;
        }

        public static float SqrDistancePointSegment(Vector3 a, Vector3 b, Vector3 p)
        {
            float t = Mathf.Clamp01(ClosestPointOnLineFactor(a, b, p));
            return (a + (b - a) * t - p).sqrMagnitude;
        }
    }
}
