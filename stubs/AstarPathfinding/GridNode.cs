// Stands in for the A* Pathfinding library: one cell of a grid graph.
using UnityEngine;

namespace Pathfinding
{
    public class GridNode
    {
        public Vector3 position;
        public bool Walkable;
        public uint Tag;
        public uint Penalty;
    }
}
