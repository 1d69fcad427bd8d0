// Stands in for the A* Pathfinding library: a change to the nodes of a graph inside some bounds.
using UnityEngine;

namespace Pathfinding
{
    public class GraphUpdateObject
    {
        public Bounds bounds;
        public bool updatePhysics = true;
        public bool resetPenaltyOnPhysics = true;
        public bool updateErosion = true;
        public bool modifyWalkability;
        public bool setWalkability;
        public int addPenalty;
        public bool modifyTag;
        public int setTag;

        public GraphUpdateObject(Bounds b)
        {
            bounds = b;
        }

        public virtual void Apply(GridNode node)
        {
            node.Penalty = (uint)(node.Penalty + addPenalty);
            if (modifyWalkability)
                node.Walkable = setWalkability;
            if (modifyTag)
                node.Tag = (uint)setTag;
        }
    }
}
