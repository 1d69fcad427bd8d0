// Stands in for the A* Pathfinding library: the graphs of AstarPath.
using System;
using System.Collections.Generic;

namespace Pathfinding
{
    public class AstarData
    {
        internal readonly List<NavGraph> graphs = new List<NavGraph>();

        public NavGraph AddGraph(Type type)
        {
            NavGraph graph = (NavGraph)Activator.CreateInstance(type);
            int index = graphs.IndexOf(null);
            if (index < 0)
            {
                index = graphs.Count;
                graphs.Add(null);
            }
            graph.graphIndex = (uint)index;
            graphs[index] = graph;
            return graph;
        }

        // The slot stays empty, so the other graphs keep their index (and graph mask bit).
        public bool RemoveGraph(NavGraph graph)
        {
            int index = graphs.IndexOf(graph);
            if (index < 0)
                return false;
            graphs[index] = null;
            return true;
        }
    }
}
