/*
 * Draws a flat rectangular grid mesh at a given height over a placement rectangle and makes its
 * material blink between two colours. SetArea rebuilds the mesh and then starts a coroutine that
 * swaps the material's _Color every 0.3 seconds in an endless loop. Awake must have run first,
 * since it supplies the mesh and renderer.
 */
using UnityEngine;
using System.Collections;

public class RecommendGrid : MonoBehaviour
{
	public Color color1;
	public Color color2;

	MeshFilter		meshFilter;
	MeshRenderer	meshRenderer;

	void Awake ()
	{
		this.meshFilter = this.gameObject.GetComponent<MeshFilter>();
		this.meshRenderer = this.gameObject.GetComponent<MeshRenderer>();
		this.meshFilter.mesh = new Mesh();
	}

	public void SetArea(GridRect placeRect, float height)
	{
		this.SetAreaEx(placeRect, height);

		StartCoroutine(ChangeColor());
	}

	/// <summary>
	/// currentColor starts as color1, so the first frame switches to color2 and each later pass
	/// alternates.
	/// </summary>
	IEnumerator ChangeColor()
	{
		Color currentColor = color1;

		while (1 == 1)
		{
			if (currentColor == color1)
			{
				this.meshRenderer.material.SetColor("_Color", color2);
				currentColor = color2;
			}
			else
			{
				this.meshRenderer.material.SetColor("_Color", color1);
				currentColor = color1;
			}

			yield return new WaitForSeconds(0.3f);
		}
	}

	private void SetAreaEx(GridRect placeRect, float height)
	{
		int sizeX = placeRect.sizeX;
		int sizeY = placeRect.sizeY;

		this.meshFilter.mesh.Clear();

		// One vertex per cell corner: sizeX 2 and sizeY 3 give 12 vertices and 2*3*2*3 = 36
		// triangle indices. The loops below fill exactly this many only when xMax - xMin + 1
		// equals sizeX and likewise for y. uv advances by 1 per corner, so the texture repeats
		// once per cell.
		Vector3[] vertexArr = new Vector3[(sizeX + 1) * (sizeY + 1)];
		Vector2[] uvArr = new Vector2[(sizeX + 1) * (sizeY + 1)];
		Vector3[] normalArr = new Vector3[(sizeX + 1) * (sizeY + 1)];

		int vIndex = 0;
		float uvX = 0.0f;
		float uvY = 0.0f;
		for (float y = placeRect.yMin - 0.5f; y <= placeRect.yMax + 0.5f; ++y)
		{
			for (float x = placeRect.xMin - 0.5f; x <= placeRect.xMax + 0.5f; ++x)
			{
				vertexArr[vIndex] = new Vector3(x, height, y);
				normalArr[vIndex] = Vector3.up;
				uvArr[vIndex] = new Vector2(uvX, uvY);
				++vIndex;

				uvX += 1.0f;
			}

			uvX = 0.0f;
			uvY += 1.0f;
		}

		vIndex = 0;
		int[] triangles = new int[sizeX * sizeY * 2 * 3];
		
		int vertSize = sizeX + 1;
		
		for (int z = 0; z < sizeY; z++)
		{
			for (int x = 0; x < sizeX; x++)
			{
				// 0   1  
				//    /
				// 2   3 
				//
				// 0 -> 2 -> 1
				// 2 -> 3 -> 1 
				
				int vIdx = z * vertSize + x;
				
				// vIdx is the top-left corner of cell (x, z), and adding vertSize moves down one
				// vertex row; with sizeX 2, cell (1, 0) uses 1, 4, 2 and 4, 5, 2.
				triangles[vIndex++] = vIdx; 
				triangles[vIndex++] = (vIdx + vertSize);
				triangles[vIndex++] = vIdx + 1; 
				
				triangles[vIndex++] = (vIdx + vertSize);
				triangles[vIndex++] = (vIdx + vertSize + 1);
				triangles[vIndex++] = vIdx + 1; 
			}
		}

		this.meshFilter.mesh.vertices = vertexArr;
		this.meshFilter.mesh.normals = normalArr;
		this.meshFilter.mesh.uv = uvArr;
		this.meshFilter.mesh.SetTriangles(triangles, 0);
		this.meshFilter.mesh.RecalculateBounds();
		this.meshFilter.mesh.RecalculateNormals();
	}
}
