// Stands in for the A* Pathfinding library: a graph that AstarPath scans and searches.
using UnityEngine;

namespace Pathfinding
{
    public abstract class NavGraph
    {
        public bool drawGizmos = true;
        public uint graphIndex;

        public abstract void ScanInternal();

        // Whether the point lies over this graph.
        internal abstract bool Contains(Vector3 point);

        // Fills p.vectorPath, or sets p.error when no path joins its two points.
        internal abstract void Search(Path p);
    }
}
