// Stands in for the A* Pathfinding library: asks AstarPath for paths; a newer request replaces the
// one still waiting, whose callback is then not called.
using UnityEngine;

namespace Pathfinding
{
    public class Seeker : MonoBehaviour
    {
        internal Path current;

        // graphMask: bit i lets the search use graph i. The callback comes on a later frame.
        public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback, int graphMask)
        {
            current = new Path { startPoint = start, endPoint = end, callback = callback, graphMask = graphMask, seeker = this };
            AstarPath.active.Queue(current);
            return current;
        }
    }
}
