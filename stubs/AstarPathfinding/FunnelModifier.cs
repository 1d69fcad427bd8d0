// Stands in for the A* Pathfinding library: on the seeker's object, it straightens each path found,
// dropping the corners that a straight walk can skip.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public class FunnelModifier : MonoBehaviour
    {
        internal static void Apply(Path p, GridGraph graph)
        {
            List<Vector3> points = p.vectorPath, result = new List<Vector3> { points[0] };
            for (int i = 0; i < points.Count - 1; )
            {
                int j = points.Count - 1;
                while (j > i + 1 && !graph.Clear(points[i], points[j]))
                    j--;
                result.Add(points[j]);
                i = j;
            }
            p.vectorPath = result;
        }
    }
}
