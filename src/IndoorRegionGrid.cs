/*
 * Builds a flat mesh on the XZ plane covering every movable cell of the current indoor or outdoor
 * grid. Each cell contributes a unit quad centred on its coordinates. Corners shared between
 * neighbouring cells are merged into a single vertex. Awake must run before GenerateMesh, since it
 * fetches the MeshFilter and gives it a fresh mesh that GenerateMesh clears and refills. Start
 * builds it once, and GenerateMesh can be called again to rebuild it.
 */
using UnityEngine;
using System.Collections.Generic;

public class IndoorRegionGrid : MonoBehaviour 
{
    MeshFilter meshFilter;

    void Awake()
    {
        meshFilter = gameObject.GetComponent<MeshFilter>();
        meshFilter.mesh = new Mesh();
    }

    void Start()
    {
        GenerateMesh();
    }
    public void GenerateMesh()
    {
        bool outdoor = ManagerBase<DataManager>.Instance.IsOutdoor();
        Rect dimension = ManagerBase<GridSystem>.Instance.GetDimension(outdoor);
        
        // Maps each corner position to its vertex index. The first pass only collects corners, so
        // a corner shared by up to four cells is stored once. The second pass fills in the
        // indices.
        Dictionary<Vector2, short> vertexMap = new Dictionary<Vector2, short>();
        List<Vector2> listGrid = new List<Vector2>(512);

        // Cells are visited at integer coordinates from the minimum up to, but not including, the
        // maximum of the grid system's rectangle.
        for (float y = dimension.yMin; y < dimension.yMax; y++)
        {
            for (float x = dimension.xMin; x < dimension.xMax; x++)
            {
                Grid grid = ManagerBase<GridSystem>.Instance.GetGrid(outdoor, (int)x, (int)y);

                if (grid.TestGridAttribute(GridAttributes.Movable))
                {
                    Vector2 key = new Vector2(x, y);
                    listGrid.Add(key);

                    Vector2 vertLT = new Vector2(x - 0.5f, y - 0.5f);
                    Vector2 vertRT = new Vector2(x + 0.5f, y - 0.5f);

                    Vector2 vertLB = new Vector2(x - 0.5f, y + 0.5f);
                    Vector2 vertRB = new Vector2(x + 0.5f, y + 0.5f);

                    if(vertexMap.ContainsKey(vertLT) == false)
                        vertexMap.Add(vertLT, 0);

                    if (vertexMap.ContainsKey(vertRT) == false)
                        vertexMap.Add(vertRT, 0);

                    if (vertexMap.ContainsKey(vertLB) == false)
                        vertexMap.Add(vertLB, 0);

                    if (vertexMap.ContainsKey(vertRB) == false)
                        vertexMap.Add(vertRB, 0);
                }
            }
        }

        meshFilter.mesh.Clear();

        var vertices = new Vector3[vertexMap.Count];
        var uv = new Vector2[vertexMap.Count];
        var normals = new Vector3[vertexMap.Count];

        for (int i = 0; i < normals.Length; i++)
        {
            normals[i] = Vector3.up;
        }

        int gen = 0;

        float dUVX = 0;
        float dUVY = 0;

        // Walks the half-integer lattice, starting half a unit before the minimum, in row order.
        // Every collected corner therefore receives its index in a fixed y-then-x order.
        for (float y = dimension.yMin - 0.5f; y < dimension.yMax + 0.5f; y++)
        {
            for (float x = dimension.xMin - 0.5f; x < dimension.xMax + 0.5f; x++)
            {
                var v = new Vector2(x, y);

                if (vertexMap.ContainsKey(v))
                {
                    vertexMap[v] = (short)gen;

                    vertices[gen] = new Vector3(x, 0, y);

                    uv[gen] = new Vector2(dUVX, dUVY);
                    gen++;
                }

                // UV advances by 0.5 per one-unit step, so one cell spans half a texture repeat.
                // For example, the corner two columns from the left edge has u = 1.0.
                dUVX += 0.5f;
            }

            dUVX = 0;
            dUVY += 0.5f;
        }
		
        // Six indices per cell, forming two triangles that share the diagonal from the left-bottom
        // to the right-top corner.
        int[] tris = new int[listGrid.Count * 6];

        gen = 0;

        foreach (Vector2 p in listGrid)
        {
            // The first triangle is left-top, left-bottom, right-top, and the second is right-top,
            // left-bottom, right-bottom. Here "top" means the smaller y, which maps to smaller z.
            tris[gen++] = vertexMap[new Vector2(p.x - 0.5f, p.y - 0.5f)]; // 왼상
            tris[gen++] = vertexMap[new Vector2(p.x - 0.5f, p.y + 0.5f)]; // 왼하
            tris[gen++] = vertexMap[new Vector2(p.x + 0.5f, p.y - 0.5f)]; // 오상
            tris[gen++] = vertexMap[new Vector2(p.x + 0.5f, p.y - 0.5f)]; // 오상
            tris[gen++] = vertexMap[new Vector2(p.x - 0.5f, p.y + 0.5f)]; // 왼하
            tris[gen++] = vertexMap[new Vector2(p.x + 0.5f, p.y + 0.5f)]; // 오하
        }

        meshFilter.mesh.vertices = vertices;
        meshFilter.mesh.normals = normals;
        meshFilter.mesh.uv = uv;
        meshFilter.mesh.SetTriangles(tris, 0);
        meshFilter.mesh.RecalculateBounds();
        // Bounds are recalculated after the vertices are set, and then the normals are
        // recalculated from the triangles.
        meshFilter.mesh.RecalculateNormals();
    }
}
