// Stands in for the A* Pathfinding library: a path request and, once searched, its result.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public class Path
    {
        internal Vector3 startPoint, endPoint;
        internal int graphMask;
        internal OnPathDelegate callback;
        internal Seeker seeker;

        public bool error;
        public List<Vector3> vectorPath = new List<Vector3>();
    }
}
