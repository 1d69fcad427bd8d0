/*
 * Builds a flat grid mesh over a rectangle at a fixed height and tints it to show whether an
 * object may be placed there. The public SetArea overloads rebuild the mesh, set the material
 * color and isPlaceable, and can fit the child Collider's box to the result. Awake must run first,
 * because it creates the mesh and finds the Collider child. Outdoors, Awake also calls
 * GOHelper.EnableOverlayRendering on this object.
 */
using UnityEngine;

[RequireComponent(typeof(TraitTouchable))]
public class PlacementGrid : MonoBehaviour
{
	public Color validColor;
	public Color invalidColor;
	
	MeshFilter meshFilter;
	MeshRenderer meshRenderer;

	public bool isPlaceable;
	Transform gridCollider;
	
	void Awake() {
		meshFilter = gameObject.GetComponent<MeshFilter>();
		meshRenderer = gameObject.GetComponent<MeshRenderer>();
		meshFilter.mesh = new Mesh();

        gridCollider = transform.Find("Collider");
        // Throws if no child named "Collider" exists. It stays hidden until a SetArea call passes
        // useCollider true.
        gridCollider.gameObject.SetActive(false);

        if (ManagerBase<DataManager>.Instance.IsOutdoor())
        {
            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<GameObject, int>> parentList = null;

            GOHelper.EnableOverlayRendering(this.gameObject, ref parentList);
        }
    }

    public void SetArea(GridRect placeRect, float height, Color color, bool isPossible)
    {
        SetArea(placeRect, height);
        SetColor(color);

        isPlaceable = isPossible;
    }

    public void SetArea(GridRect placeRect, float height, bool placeable, bool useCollider)
    {
        SetArea(placeRect, height, placeable ? validColor : invalidColor, placeable);
        if (useCollider)
        {
            gridCollider.gameObject.SetActive(true);
            BoxCollider box = gridCollider.GetComponent<BoxCollider>();
            // The bounds are read after the mesh rebuild, so the box fits the new area.
            box.size = meshRenderer.bounds.size;
            box.center = meshRenderer.bounds.center;
        }
    }

    void SetColor(Color color)
    {
        meshRenderer.material.SetColor("_Color", color);
    }

    void SetArea(GridRect placeRect, float height)
    {
        int xSize = placeRect.sizeX;
        int ySize = placeRect.sizeY;

		meshFilter.mesh.Clear();

		// vertex 개수
        int verticeSize = (xSize + 1) * (ySize + 1);

		// One vertex per cell corner, so a 3 by 2 rect needs 4 * 3 = 12.
		Vector3[] vertices = new Vector3[verticeSize];
		Vector2[] uv = new Vector2[verticeSize];
        Vector3[] normals = new Vector3[verticeSize];

        int i = 0;
        float u = 0;
        float v = 0;
        // Corners sit half a unit outside each cell centre. The loop makes yMax - yMin + 2 rows,
        // so sizeY must equal yMax - yMin + 1, and likewise for x.
        for (float z = placeRect.yMin - 0.5f; z <= placeRect.yMax + 0.5f; z++)
        {
            for (float x = placeRect.xMin - 0.5f; x <= placeRect.xMax + 0.5f; x++)
            {
                vertices[i] = new Vector3(x, height, z);
                normals[i] = Vector3.up;
                uv[i] = new Vector2(u, v);
                ++i;
                ++u;
            }
            u = 0;
            ++v;
        }

        i = 0;
        // Two triangles per cell and three indices each, which is 36 for a 3 by 2 rect.
        int[] triangles = new int[xSize * ySize * 2 * 3];
        int xVerts = xSize + 1;

        for (int z = 0; z < ySize; z++)
        {
            for (int x = 0; x < xSize; x++)
            {
                // vBase is the cell's corner at the lower x and z. Adding xVerts reaches the same
                // corner in the next row.
                int vBase = z * xVerts + x;
                triangles[i++] = vBase;
                triangles[i++] = vBase + xVerts;
                triangles[i++] = vBase + 1;
                triangles[i++] = vBase + xVerts;
                triangles[i++] = vBase + xVerts + 1;
                triangles[i++] = vBase + 1;
            }
        }

        meshFilter.mesh.vertices = vertices;
        meshFilter.mesh.normals = normals;
        meshFilter.mesh.uv = uv;
        meshFilter.mesh.SetTriangles(triangles, 0);

        meshFilter.mesh.RecalculateBounds();
        // Replaces the upward normals set above with normals computed from the triangles.
        meshFilter.mesh.RecalculateNormals();
	}
}
