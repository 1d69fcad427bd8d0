/*
 * Builds a box-shaped mesh over a grid rectangle, reaching from height up to height plus depth,
 * and tints it to mark whether the spot can take an object. The public SetArea overloads rebuild
 * the mesh through the private SetArea, then set the material color and isPlaceable. The fuller
 * overload also chooses between validColor and invalidColor, and can fit the child Collider's box
 * to the new mesh. Awake must run first, since it gives the filter a fresh Mesh and finds the
 * Collider child.
 */
using UnityEngine;

[RequireComponent(typeof(TraitTouchable))]
public class PlacementCubeGrid : MonoBehaviour 
{
	public Color validColor;
	public Color invalidColor;
	
	MeshFilter meshFilter;
	MeshRenderer meshRenderer;

	public bool isPlaceable;
	/// <summary>
	/// The child named "Collider". Awake throws if it is missing. Once activated by SetArea it
	/// stays active, even when later calls pass useCollider false.
	/// </summary>
	Transform gridCollider;
	
	void Awake() 
    {
		meshFilter = gameObject.GetComponent<MeshFilter>();
		meshRenderer = gameObject.GetComponent<MeshRenderer>();
		// A new Mesh per instance, so the Clear and rebuild in SetArea work on this object's own
		// mesh.
		meshFilter.mesh = new Mesh();

        gridCollider = transform.Find("Collider");
        gridCollider.gameObject.SetActive(false);
	}

    public void SetArea(GridRect placeRect, float depth, float height, Color color, bool isPossible)
    {
        SetArea(placeRect, depth, height);
        SetColor(color);

        isPlaceable = isPossible;
    }

    public void SetArea(GridRect placeRect, float depth, float height, bool placeable, bool useCollider)
    {
        SetArea(placeRect, depth, height, placeable ? validColor : invalidColor, placeable);
        if (useCollider)
        {
            gridCollider.gameObject.SetActive(true);
            BoxCollider box = gridCollider.GetComponent<BoxCollider>();
            // Read after the rebuild, so the box follows the new mesh bounds.
            box.size = meshRenderer.bounds.size;
            box.center = meshRenderer.bounds.center;
        }
    }

    void SetColor(Color color)
    {
        // Renderer.material gives this renderer its own material instance, so the tint does not
        // reach other objects that share the material.
        meshRenderer.material.SetColor("_Color", color);
    }

    void SetArea(GridRect placeRect, float depth, float height)
    {
        int xSize = placeRect.sizeX;
        int ySize = placeRect.sizeY;

        meshFilter.mesh.Clear();

        // vertex 개수
        int verticeSize = (xSize + 1) * (ySize + 1) * 2 + (xSize + 1) * 2 * 2 + (ySize + 1) * 2 * 2;

        // Vertex layout: bottom grid, top grid, then two rows each for the zMin and zMax sides,
        // then two rows each for the xMin and xMax sides. For a 3 by 2 rect this is 12 + 12 + 8 +
        // 8 + 6 + 6 = 52, which matches verticeSize.
        Vector3[] vertices = new Vector3[verticeSize];
        Vector2[] uv = new Vector2[verticeSize];
        Vector3[] normals = new Vector3[verticeSize];

        // 밑면
        {
            int i = 0;
            float u = 0;
            float v = 0;
            // Vertices sit on half-integer lines, so each cell is centred on an integer
            // coordinate. The loop yields yMax - yMin + 2 rows, which fills the array only when
            // sizeY is yMax - yMin + 1, and the same holds for x. Example: xMin 0 and xMax 2 give
            // x = -0.5, 0.5, 1.5, 2.5, four columns for sizeX 3.
            for (float z = placeRect.yMin - 0.5f; z <= placeRect.yMax + 0.5f; z++)
            {
                for (float x = placeRect.xMin - 0.5f; x <= placeRect.xMax + 0.5f; x++)
                {
                    vertices[i] = new Vector3(x, height, z);
                    normals[i] = -Vector3.up;
                    // u and v count columns and rows, so the UVs advance one unit per cell.
                    uv[i] = new Vector2(u, v);
                    ++i;
                    ++u;
                }
                u = 0;
                ++v;
            }
        }


        // 윗면
        {
            int i = 0;
            float u = 0;
            float v = 0;
            for (float z = placeRect.yMin - 0.5f; z <= placeRect.yMax + 0.5f; z++)
            {
                for (float x = placeRect.xMin - 0.5f; x <= placeRect.xMax + 0.5f; x++)
                {
                    // The top block starts right after the bottom's (xSize + 1) * (ySize + 1)
                    // vertices.
                    vertices[(xSize + 1) * (ySize + 1) + i] = new Vector3(x, height + depth, z);
                    normals[(xSize + 1) * (ySize + 1) + i] = Vector3.up;
                    uv[(xSize + 1) * (ySize + 1) + i] = new Vector2(u, v);
                    ++i;
                    ++u;
                }
                u = 0;
                ++v;
            }
        }

        // 앞 뒷면
        {
            int i = 0;
            float u = 0;
            float v = 0;
            // y takes only 0 and 1. That gives a lower row at height and an upper row at height +
            // depth.
            for (float y = 0; y <= 1; y++)
            {
                for (float x = placeRect.xMin - 0.5f; x <= placeRect.xMax + 0.5f; x++)
                {
                    vertices[(xSize + 1) * (ySize + 1) * 2 + i] = new Vector3(x, height + depth / 1 * y, placeRect.yMin - 0.5f);
                    normals[(xSize + 1) * (ySize + 1) * 2 + i] = Vector3.back;
                    uv[(xSize + 1) * (ySize + 1) * 2 + i] = new Vector2(u, v);
                    ++i;
                    ++u;
                }
                u = 0;
                ++v;
            }
        }
        {
            int i = 0;
            float u = 0;
            float v = 0;
            for (float y = 0; y <= 1; y++)
            {
                for (float x = placeRect.xMin - 0.5f; x <= placeRect.xMax + 0.5f; x++)
                {
                    // The zMax side follows the zMin side's 2 * (xSize + 1) vertices.
                    vertices[(xSize + 1) * (ySize + 1) * 2 + (xSize + 1) * 2 + i] = new Vector3(x, height + depth / 1 * y, placeRect.yMax + 0.5f);
                    normals[(xSize + 1) * (ySize + 1) * 2 + (xSize + 1) * 2 + i] = Vector3.forward;
                    uv[(xSize + 1) * (ySize + 1) * 2 + (xSize + 1) * 2 + i] = new Vector2(u, v);
                    ++i;
                    ++u;
                }
                u = 0;
                ++v;
            }
        }

        // 좌우면
        {
            int i = 0;
            float u = 0;
            float v = 0;
            for (float y = 0; y <= 1; y++)
            {
                for (float z = placeRect.yMin - 0.5f; z <= placeRect.yMax + 0.5f; z++)
                {
                    // The xMin side starts after both z sides. Its rows run along z, with ySize +
                    // 1 vertices each.
                    vertices[(xSize + 1) * (ySize + 1) * 2 + (xSize + 1) * 2 * 2 + i] = new Vector3(placeRect.xMin - 0.5f, height + depth / 1 * y, z);
                    normals[(xSize + 1) * (ySize + 1) * 2 + (xSize + 1) * 2 * 2 + i] = Vector3.left;
                    uv[(xSize + 1) * (ySize + 1) * 2 + (xSize + 1) * 2 * 2 + i] = new Vector2(u, v);
                    ++i;
                    ++u;
                }
                u = 0;
                ++v;
            }
        }
        {
            int i = 0;
            float u = 0;
            float v = 0;
            for (float y = 0; y <= 1; y++)
            {
                for (float z = placeRect.yMin - 0.5f; z <= placeRect.yMax + 0.5f; z++)
                {
                    // The xMax side follows the xMin side's 2 * (ySize + 1) vertices.
                    vertices[(xSize + 1) * (ySize + 1) * 2 + (xSize + 1) * 2 * 2 + (ySize + 1) * 2 + i] = new Vector3(placeRect.xMax + 0.5f, height + depth / 1 * y, z);
                    normals[(xSize + 1) * (ySize + 1) * 2 + (xSize + 1) * 2 * 2 + (ySize + 1) * 2 + i] = Vector3.left;
                    uv[(xSize + 1) * (ySize + 1) * 2 + (xSize + 1) * 2 * 2 + (ySize + 1) * 2 + i] = new Vector2(u, v);
                    ++i;
                    ++u;
                }
                u = 0;
                ++v;
            }
        }

        int index = 0;
        // Sized for six faces of xSize by ySize, but the four sides use only xSize or ySize quads
        // each, so the tail stays 0. For 3 by 2 that is (6+6+3+3+2+2) * 6 = 132 used of 216.
        int[] triangles = new int[xSize * ySize * 2 * 3 * 6];

        // 밑면 정의
        int xVerts = xSize + 1;
        int yVerts = ySize + 1;
        for (int z = 0; z < ySize; z++)
        {
            for (int x = 0; x < xSize; x++)
            {
                // Bottom quads use the reverse of the top quads' winding, so they face the
                // opposite way.
                int vBase = z * xVerts + x;
                triangles[index++] = vBase + 1;
                triangles[index++] = vBase + xVerts + 1;
                triangles[index++] = vBase + xVerts;
                triangles[index++] = vBase + 1;
                triangles[index++] = vBase + xVerts;
                triangles[index++] = vBase;
            }
        }
        // 윗면 정의
        for (int z = 0; z < ySize; z++)
        {
            for (int x = 0; x < xSize; x++)
            {
                // (ySize + 1 + z) * xVerts equals the top block offset (xSize + 1) * (ySize + 1)
                // plus row z.
                int vBase = (ySize + 1 + z) * xVerts + x;
                triangles[index++] = vBase;
                triangles[index++] = vBase + xVerts;
                triangles[index++] = vBase + 1;
                triangles[index++] = vBase + xVerts;
                triangles[index++] = vBase + xVerts + 1;
                triangles[index++] = vBase + 1;
            }
        }


        // 앞면 정의
        for (int z = 0; z < 1; z++)
        {
            for (int x = 0; x < xSize; x++)
            {
                // z stays 0: one strip of quads joins the lower and upper rows of the zMin side.
                int vBase = (xSize + 1) * (ySize + 1) * 2 + z * xVerts + x;
                triangles[index++] = vBase;
                triangles[index++] = vBase + xVerts;
                triangles[index++] = vBase + 1;
                triangles[index++] = vBase + xVerts;
                triangles[index++] = vBase + xVerts + 1;
                triangles[index++] = vBase + 1;
            }
        }
        // 뒷면 정의
        for (int z = 0; z < 1; z++)
        {
            for (int x = 0; x < xSize; x++)
            {
                // (2 + z) * xVerts skips the zMin side's two rows to reach the zMax side.
                int vBase = (xSize + 1) * (ySize + 1) * 2 + (2 + z) * xVerts + x;
                triangles[index++] = vBase + 1;
                triangles[index++] = vBase + xVerts + 1;
                triangles[index++] = vBase + xVerts;
                triangles[index++] = vBase + 1;
                triangles[index++] = vBase + xVerts;
                triangles[index++] = vBase;
            }
        }

        // 오른면 정의
        for (int y = 0; y < 1; y++)
        {
            for (int z = 0; z < ySize; z++)
            {
                // Indexes the block built at xMin - 0.5, stepping yVerts from its lower row to its
                // upper row.
                int vBase = (xSize + 1) * (ySize + 1) * 2 + (xSize + 1) * 2 * 2 + y * yVerts + z;
                triangles[index++] = vBase + 1;
                triangles[index++] = vBase + yVerts + 1;
                triangles[index++] = vBase + yVerts;
                triangles[index++] = vBase + 1;
                triangles[index++] = vBase + yVerts;
                triangles[index++] = vBase;
            }
        }
        // 왼면 정의
        for (int y = 0; y < 1; y++)
        {
            for (int z = 0; z < ySize; z++)
            {
                // (2 + y) * yVerts skips the two rows at xMin to reach the block built at xMax +
                // 0.5.
                int vBase = (xSize + 1) * (ySize + 1) * 2 + (xSize + 1) * 2 * 2 + (2 + y) * yVerts + z;
                triangles[index++] = vBase;
                triangles[index++] = vBase + yVerts;
                triangles[index++] = vBase + 1;
                triangles[index++] = vBase + yVerts;
                triangles[index++] = vBase + yVerts + 1;
                triangles[index++] = vBase + 1;
            }
        }

        meshFilter.mesh.vertices = vertices;
        meshFilter.mesh.normals = normals;
        meshFilter.mesh.uv = uv;
        meshFilter.mesh.SetTriangles(triangles, 0);

        meshFilter.mesh.RecalculateBounds();
        // Recomputes normals from the triangles, replacing the per-vertex normals assigned above.
        meshFilter.mesh.RecalculateNormals();
    }
}
