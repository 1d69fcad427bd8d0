/*
 * Builds a box-shaped mesh over a grid rectangle, with a bottom at height, a top at height plus
 * depth, and four walls, then colors it to show whether placement is allowed. The two public
 * SetArea overloads go through the private SetArea, which rebuilds vertices, UVs and triangles,
 * then apply the color and isPlaceable. The overload taking placeable picks validColor or
 * invalidColor and, on request, turns on the child Collider and sizes its BoxCollider to the
 * renderer bounds. Awake has to run before any SetArea call, since it creates the mesh and looks
 * up that child.
 */
using UnityEngine;

[RequireComponent(typeof(TraitTouchable))]
public class PlacementHeightGrid : MonoBehaviour {
	
	public Color validColor;
	public Color invalidColor;
	
	MeshFilter meshFilter;
	MeshRenderer meshRenderer;
	
	public bool isPlaceable;

    /// <summary>
    /// Found by name in Awake, which throws if it is absent. After one SetArea call with
    /// useCollider true it remains active.
    /// </summary>
    Transform gridCollider;
	
	void Awake() {
		meshFilter = gameObject.GetComponent<MeshFilter>();
		meshRenderer = gameObject.GetComponent<MeshRenderer>();
		// Each instance gets its own Mesh, so rebuilding it affects only this object.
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
            // Uses the renderer bounds after the rebuild, so the box tracks the new mesh.
            box.size = meshRenderer.bounds.size;
            box.center = meshRenderer.bounds.center;
        }
    }

	void SetColor(Color color) {
		// Renderer.material returns a per-renderer instance, so this color stays on this object.
		meshRenderer.material.SetColor("_Color", color);
	}

    void SetArea(GridRect placeRect, float depth, float height)
    {
        int xSize = placeRect.sizeX;
        int ySize = placeRect.sizeY;

        meshFilter.mesh.Clear();

        // vertex 개수
        int verticeSize = (xSize + 1) * (ySize + 1) * 2 + (xSize + 1) * 2 * 2 + (ySize + 1) * 2 * 2;

        // Order in the arrays: bottom grid, top grid, zMin side, zMax side, xMin side, xMax side,
        // each side as two rows. A 2 by 2 rect gives 9 + 9 + 6 + 6 + 6 + 6 = 42 vertices.
        Vector3[] vertices = new Vector3[verticeSize];
        Vector2[] uv = new Vector2[verticeSize];
        Vector3[] normals = new Vector3[verticeSize];

        // 밑면
        {
            int i = 0;
            float u = 0;
            float v = 0;
            // Edges lie half a unit either side of each integer cell coordinate. The loop runs
            // yMax - yMin + 2 times, which matches ySize + 1 only when sizeY equals yMax - yMin +
            // 1. Example: yMin 1 and yMax 2 give z = 0.5, 1.5, 2.5 for sizeY 2.
            for (float z = placeRect.yMin - 0.5f; z <= placeRect.yMax + 0.5f; z++)
            {
                for (float x = placeRect.xMin - 0.5f; x <= placeRect.xMax + 0.5f; x++)
                {
                    vertices[i] = new Vector3(x, height, z);
                    normals[i] = -Vector3.up;
                    // u steps once per column and v once per row, one UV unit per cell.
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
                    // Offset (xSize + 1) * (ySize + 1) places the top after the whole bottom
                    // block.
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
            // Only y = 0 and y = 1 occur, giving the lower row at height and the upper row at
            // height + depth.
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
                    // The zMax side begins after the 2 * (xSize + 1) vertices of the zMin side.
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
                    // The xMin side begins after both z sides. Its rows follow z and hold ySize +
                    // 1 vertices.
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
                    // The xMax side begins after the 2 * (ySize + 1) vertices of the xMin side.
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

        int i2 = 0;
        // Room for six full xSize by ySize faces, though the walls fill only xSize or ySize quads
        // each. For 2 by 2 that is (4+4+2+2+2+2) * 6 = 96 used of 144, and the rest stays 0.
        int[] triangles = new int[xSize * ySize * 2 * 3 * 6];

        // 밑면 정의
        int xVerts = xSize + 1;
        int yVerts = ySize + 1;
        for (int z = 0; z < ySize; z++)
        {
            for (int x = 0; x < xSize; x++)
            {
                // The bottom winding is the reverse of the top's, so the two faces point in
                // opposite directions.
                int vBase = z * xVerts + x;
                triangles[i2++] = vBase + 1;
                triangles[i2++] = vBase + xVerts + 1;
                triangles[i2++] = vBase + xVerts;
                triangles[i2++] = vBase + 1;
                triangles[i2++] = vBase + xVerts;
                triangles[i2++] = vBase;
            }
        }
        // 윗면 정의
        for (int z = 0; z < ySize; z++)
        {
            for (int x = 0; x < xSize; x++)
            {
                // (ySize + 1 + z) * xVerts is the same as the top block start plus z rows.
                int vBase = (ySize + 1 + z) * xVerts + x;
                triangles[i2++] = vBase;
                triangles[i2++] = vBase + xVerts;
                triangles[i2++] = vBase + 1;
                triangles[i2++] = vBase + xVerts;
                triangles[i2++] = vBase + xVerts + 1;
                triangles[i2++] = vBase + 1;
            }
        }


        // 앞면 정의
        for (int z = 0; z < 1; z++)
        {
            for (int x = 0; x < xSize; x++)
            {
                // A single strip (z is only 0) links the two rows of the zMin side.
                int vBase = (xSize + 1) * (ySize + 1) * 2 + z * xVerts + x;
                triangles[i2++] = vBase;
                triangles[i2++] = vBase + xVerts;
                triangles[i2++] = vBase + 1;
                triangles[i2++] = vBase + xVerts;
                triangles[i2++] = vBase + xVerts + 1;
                triangles[i2++] = vBase + 1;
            }
        }
        // 뒷면 정의
        for (int z = 0; z < 1; z++)
        {
            for (int x = 0; x < xSize; x++)
            {
                // (2 + z) * xVerts jumps over the zMin side's two rows to the zMax side.
                int vBase = (xSize + 1) * (ySize + 1) * 2 + (2 + z) * xVerts + x;
                triangles[i2++] = vBase + 1;
                triangles[i2++] = vBase + xVerts + 1;
                triangles[i2++] = vBase + xVerts;
                triangles[i2++] = vBase + 1;
                triangles[i2++] = vBase + xVerts;
                triangles[i2++] = vBase;
            }
        }

        // 오른면 정의
        for (int y = 0; y < 1; y++)
        {
            for (int z = 0; z < ySize; z++)
            {
                // Works on the block built at xMin - 0.5, where yVerts separates its lower row
                // from its upper row.
                int vBase = (xSize + 1) * (ySize + 1) * 2 + (xSize + 1) * 2 * 2 + y * yVerts + z;
                triangles[i2++] = vBase + 1;
                triangles[i2++] = vBase + yVerts + 1;
                triangles[i2++] = vBase + yVerts;
                triangles[i2++] = vBase + 1;
                triangles[i2++] = vBase + yVerts;
                triangles[i2++] = vBase;
            }
        }
        // 왼면 정의
        for (int y = 0; y < 1; y++)
        {
            for (int z = 0; z < ySize; z++)
            {
                // (2 + y) * yVerts jumps over the two rows at xMin to the block at xMax + 0.5.
                int vBase = (xSize + 1) * (ySize + 1) * 2 + (xSize + 1) * 2 * 2 + (2 + y) * yVerts + z;
                triangles[i2++] = vBase;
                triangles[i2++] = vBase + yVerts;
                triangles[i2++] = vBase + 1;
                triangles[i2++] = vBase + yVerts;
                triangles[i2++] = vBase + yVerts + 1;
                triangles[i2++] = vBase + 1;
            }
        }

        meshFilter.mesh.vertices = vertices;
        meshFilter.mesh.normals = normals;
        meshFilter.mesh.uv = uv;
        meshFilter.mesh.SetTriangles(triangles, 0);

        meshFilter.mesh.RecalculateBounds();
        // RecalculateNormals replaces the explicitly assigned normals with normals derived from
        // the triangles.
        meshFilter.mesh.RecalculateNormals();
    }
}
