/*
 * Builds a flat mesh over every cell in a rectangle whose grid cell passes an occupant test, with
 * one quad per matching cell, using the indoor or outdoor grid depending on where the player is.
 * GenerateMesh makes three passes. The first collects matching cells and their corner points. The
 * second numbers those corners in row order as vertices. The third emits two triangles per cell by
 * looking its corners up. Awake must run before GenerateMesh because it creates the mesh that is
 * cleared and refilled; Start builds it once from the inspector fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class RanchRegionGrid : MonoBehaviour
{
	MeshFilter		meshFilter;

	public GridOccupants gridOccupant;
	public GridRect		 gridRect;

	void Awake()
	{
		this.meshFilter = this.gameObject.GetComponent<MeshFilter>();
		this.meshFilter.mesh = new Mesh();
	}
	
	void Start()
	{
		GenerateMesh(this.gridOccupant, this.gridRect);
	}

	public void GenerateMesh(GridOccupants occupant, GridRect rect)
	{
		bool isOutside = ManagerBase<DataManager>.Instance.IsOutdoor();

		// Keys are cell corners at half-unit offsets and values end up as vertex indices, so a
		// corner shared by neighbouring cells is stored once; two adjacent cells (0,0) and (1,0)
		// give 6 corners, not 8.
		Dictionary<Vector2, short> dict = new Dictionary<Vector2, short>();
		List<Vector2> gridpos = new List<Vector2>(512);

		// Both bounds are inclusive, so a rect with xMin equal to xMax still covers one column.
		for (float y = rect.yMin; y <= rect.yMax; ++y)
		{
			for (float	x = rect.xMin; x <= rect.xMax; ++x)
			{
				Grid currentGrid = ManagerBase<GridSystem>.Instance.GetGrid(isOutside, (int)x, (int)y);
				if (currentGrid.TestOccupant(occupant) == true)
				{
					Vector2 gridIndex = new Vector2(x, y);
					gridpos.Add(gridIndex);

					Vector2 lt = new Vector2(x - 0.5f, y - 0.5f);
					Vector2 rt = new Vector2(x + 0.5f, y - 0.5f);
					Vector2 lb = new Vector2(x - 0.5f, y + 0.5f);
					Vector2 rb = new Vector2(x + 0.5f, y + 0.5f);

					if (dict.ContainsKey(lt) == false)
					{
						dict.Add(lt, 0);
					}

					if (dict.ContainsKey(rt) == false)
					{
						dict.Add(rt, 0);
					}

					if (dict.ContainsKey(lb) == false)
					{
						dict.Add(lb, 0);
					}

					if (dict.ContainsKey(rb) == false)
					{
						dict.Add(rb, 0);
					}
				}
			}
		}

		// The mesh is cleared before new arrays are assigned, because the vertex count can differ
		// from the last build.
		this.meshFilter.mesh.Clear();

		Vector3[] vertexArr = new Vector3[dict.Count];
		Vector2[] uvArr = new Vector2[dict.Count];
		Vector3[] normalArr = new Vector3[dict.Count];
		for (int i = 0; i < normalArr.Length; ++i)
		{
			normalArr[i] = Vector3.up;
		}

		int idx = 0;
		float uvX = 0.0f;
		float uvY = 0.0f;
		// Walks the same corner lattice row by row, so vertex indices follow y then x. uvX
		// advances 0.5 per lattice step even for skipped corners, which keeps uv tied to lattice
		// position: the third corner of the second row gets uv (1.0, 0.5).
		for (float y = rect.yMin - 0.5f; y <= rect.yMax + 0.5f; ++y)
		{
			for (float x = rect.xMin - 0.5f; x <= rect.xMax + 0.5f; ++x)
			{
				Vector2 key = new Vector2(x, y);
				if (dict.ContainsKey(key) == true)
				{
					dict[key] = (short)idx;

					vertexArr[idx] = new Vector3(x, 0.0f, y);
					uvArr[idx] = new Vector2(uvX, uvY);

					++idx;
				}

				uvX += 0.5f;
			}

			uvX = 0.0f;
			uvY += 0.5f;
		}

		// Six indices per matched cell, wound lt, lb, rt then rt, lb, rb; every lookup finds its
		// key because the first pass added all four corners of each cell in gridpos.
		int[] triangles = new int[gridpos.Count * 6];

		idx = 0;
		foreach (Vector2 each in gridpos)
		{
			triangles[idx++] = dict[new Vector2(each.x - 0.5f, each.y - 0.5f)];
			triangles[idx++] = dict[new Vector2(each.x - 0.5f, each.y + 0.5f)];
			triangles[idx++] = dict[new Vector2(each.x + 0.5f, each.y - 0.5f)];

			triangles[idx++] = dict[new Vector2(each.x + 0.5f, each.y - 0.5f)];
			triangles[idx++] = dict[new Vector2(each.x - 0.5f, each.y + 0.5f)];
			triangles[idx++] = dict[new Vector2(each.x + 0.5f, each.y + 0.5f)];
		}

		this.meshFilter.mesh.vertices = vertexArr;
		this.meshFilter.mesh.normals = normalArr;
		this.meshFilter.mesh.uv = uvArr;
		this.meshFilter.mesh.SetTriangles(triangles, 0);
		this.meshFilter.mesh.RecalculateBounds();
		// This recomputes normals from the triangles and replaces the upward normals assigned
		// above.
		this.meshFilter.mesh.RecalculateNormals();
	}	
}
