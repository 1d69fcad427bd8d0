/*
 * Builds a flat nine-slice quad on the XZ plane, centred on the object, whose 0.6-unit border
 * strips keep their size while the middle stretches to any width and height. Awake must run first,
 * because it caches the MeshFilter and MeshRenderer and gives the filter a fresh Mesh.
 * GenerateMesh then rebuilds that same mesh in place, and SetColor tints its material.
 */
using UnityEngine;

public class FocusGrid : MonoBehaviour
{
    /// <summary>
    /// Border strip size in world units. The strips keep this size only while w and h are at least
    /// 1.2; below that, the inner vertex columns or rows cross.
    /// </summary>
    const float SliceWidth = 0.6f;
    const float SliceHeight = 0.6f;
    /// <summary>
    /// Each border takes the outer 0.2 of the texture on its axis, so corner texels keep a fixed
    /// size while the middle 0.6 of the texture stretches.
    /// </summary>
    const float uvSliceWidth = 0.2f;
    const float uvSliceHeight = 0.2f;


    MeshFilter meshFilter;
    MeshRenderer meshRenderer;

    void Awake()
    {

        meshFilter = gameObject.GetComponent<MeshFilter>();
        meshRenderer = gameObject.GetComponent<MeshRenderer>();
        meshFilter.mesh = new Mesh();

    }


    public void SetColor(Color color)
    {
        // Reading material gives this renderer its own instance, so the tint does not reach other
        // renderers that share the material.
        meshRenderer.material.SetColor("_Color", color);

    }


    public void GenerateMesh(int w, int h)
    {
        // Centres the rectangle on the origin, using Rect's y as z. For example, w = 4 and h = 2
        // span x −2…2 and z −1…1.
        Rect rect = new Rect((float)-w / 2, (float)-h / 2, (float)w, (float)h);

        meshFilter.mesh.Clear();


        Vector3[] vertices = new Vector3[16];
        Vector2[] uv = new Vector2[16];
        Vector3[] normals = new Vector3[16];

        int i = 0;

        for (i = 0; i < normals.Length; i++)
        {
            normals[i] = Vector3.up;
        }

        int cnt = 0;
        // Vertices go in row order, four per row. With w = 4 and h = 2, the columns fall at x −2,
        // −1.4, 1.4, 2 and the rows at z −1, −0.4, 0.4, 1.
        vertices[cnt++] = new Vector3(rect.xMin, 0, rect.yMin);
        vertices[cnt++] = new Vector3(rect.xMin + SliceWidth, 0, rect.yMin);
        vertices[cnt++] = new Vector3(rect.xMax - SliceWidth, 0, rect.yMin);
        vertices[cnt++] = new Vector3(rect.xMax, 0, rect.yMin);

        vertices[cnt++] = new Vector3(rect.xMin, 0, rect.yMin + SliceHeight);
        vertices[cnt++] = new Vector3(rect.xMin + SliceWidth, 0, rect.yMin + SliceHeight);
        vertices[cnt++] = new Vector3(rect.xMax - SliceWidth, 0, rect.yMin + SliceHeight);
        vertices[cnt++] = new Vector3(rect.xMax, 0, rect.yMin + SliceHeight);

        vertices[cnt++] = new Vector3(rect.xMin, 0, rect.yMax - SliceHeight);
        vertices[cnt++] = new Vector3(rect.xMin + SliceWidth, 0, rect.yMax - SliceHeight);
        vertices[cnt++] = new Vector3(rect.xMax - SliceWidth, 0, rect.yMax - SliceHeight);
        vertices[cnt++] = new Vector3(rect.xMax, 0, rect.yMax - SliceHeight);

        vertices[cnt++] = new Vector3(rect.xMin, 0, rect.yMax);
        vertices[cnt++] = new Vector3(rect.xMin + SliceWidth, 0, rect.yMax);
        vertices[cnt++] = new Vector3(rect.xMax - SliceWidth, 0, rect.yMax);
        vertices[cnt++] = new Vector3(rect.xMax, 0, rect.yMax);


        cnt = 0;
        uv[cnt++] = new Vector2(0f, 0f);
        uv[cnt++] = new Vector2(uvSliceWidth, 0f);
        uv[cnt++] = new Vector2(1f - uvSliceWidth, 0f);
        uv[cnt++] = new Vector2(1f, 0f);
        uv[cnt++] = new Vector2(0f, uvSliceHeight);
        uv[cnt++] = new Vector2(uvSliceWidth, uvSliceHeight);
        uv[cnt++] = new Vector2(1f - uvSliceWidth, uvSliceHeight);
        uv[cnt++] = new Vector2(1f, uvSliceHeight);
        uv[cnt++] = new Vector2(0f, 1f - uvSliceHeight);
        uv[cnt++] = new Vector2(uvSliceWidth, 1f - uvSliceHeight);
        uv[cnt++] = new Vector2(1f - uvSliceWidth, 1f - uvSliceHeight);
        uv[cnt++] = new Vector2(1f, 1f - uvSliceHeight);
        uv[cnt++] = new Vector2(0, 1f);
        uv[cnt++] = new Vector2(uvSliceWidth, 1f);
        uv[cnt++] = new Vector2(1f - uvSliceWidth, 1f);
        uv[cnt++] = new Vector2(1f, 1f);

        cnt = 0;
        int gridX1 = 3;
        int gridY1 = 3;
        int gridX = gridX1 + 1;

        int[] triangles = new int[gridX1 * gridY1 * 6];

        for (int iz = 0; iz < gridY1; iz++)
        {
            for (int ix = 0; ix < gridX1; ix++)
            {
                // Index of each quad's lower-left vertex on the 4-wide grid. For example, iz = 1,
                // ix = 2 gives tile 6 and triangles (6, 10, 7) and (10, 11, 7), for 54 indices in
                // all.
                int tile = 4 * iz + ix;
                triangles[cnt++] = tile;
                triangles[cnt++] = tile + gridX;
                triangles[cnt++] = tile + 1;
                triangles[cnt++] = tile + gridX;
                triangles[cnt++] = tile + gridX + 1;
                triangles[cnt++] = tile + 1;

            }
        }

        meshFilter.mesh.vertices = vertices;
        meshFilter.mesh.normals = normals;
        meshFilter.mesh.uv = uv;

        meshFilter.mesh.SetTriangles(triangles, 0);


        meshFilter.mesh.RecalculateBounds();
        meshFilter.mesh.RecalculateNormals();

    }




}
