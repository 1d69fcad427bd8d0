// Stands in for the A* Pathfinding library: the scene's path finder. It holds the graphs, and its
// Update searches the paths that seekers asked for and hands them back.
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

public class AstarPath : MonoBehaviour
{
    private static AstarPath instance;
    private readonly List<Path> queue = new List<Path>();

    public AstarData astarData = new AstarData();

    // Made on first use, and kept across scene loads with its graphs (the game adds and removes them).
    public static AstarPath active
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("AstarPath");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<AstarPath>();
            }
            return instance;
        }
    }

    public static string[] FindTagNames()
    {
        string[] names = new string[32];
        for (int i = 0; i < names.Length; i++)
            names[i] = i.ToString();
        names[0] = "Basic Ground";
        return names;
    }

    public void Scan()
    {
        foreach (NavGraph graph in astarData.graphs)
            if (graph != null)
                graph.ScanInternal();
    }

    internal void Queue(Path p)
    {
        queue.Add(p);
    }

    private void Update()
    {
        Path[] paths = queue.ToArray();
        queue.Clear();
        foreach (Path p in paths)
        {
            if (p.seeker == null || p.seeker.current != p)
                continue;
            p.seeker.current = null;
            NavGraph graph = null;
            foreach (NavGraph g in astarData.graphs)
                if (g != null && (p.graphMask & (1 << (int)g.graphIndex)) != 0)
                {
                    if (graph == null || g.Contains(p.startPoint))
                        graph = g;
                    if (g.Contains(p.startPoint))
                        break;
                }
            if (graph == null)
                p.error = true;
            else
                graph.Search(p);
            if (!p.error && graph is GridGraph && p.seeker.GetComponent<FunnelModifier>() != null)
                FunnelModifier.Apply(p, (GridGraph)graph);
            if (p.callback != null)
                p.callback(p);
        }
    }
}
