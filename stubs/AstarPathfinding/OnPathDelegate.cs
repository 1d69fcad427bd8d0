// Stands in for the A* Pathfinding library: the callback a finished path is handed to.
namespace Pathfinding
{
    public delegate void OnPathDelegate(Path p);
}
