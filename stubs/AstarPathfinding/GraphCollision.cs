// Stands in for the A* Pathfinding library: the physics probing settings of a grid graph (no physics
// is probed here: a node is walkable unless the graph says otherwise).
namespace Pathfinding
{
    public class GraphCollision
    {
        public bool collisionCheck = true;
        public bool heightCheck = true;
    }
}
