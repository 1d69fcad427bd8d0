/*
 * Builds a flat mesh over every grid cell that has the given attribute and no Site occupant, then
 * binds the occupant texture to this object's material. Awake creates an empty mesh, Start builds
 * it from the inspector attribute, and GenerateMesh can be called again to rebuild it. Adjacent
 * cells share corner vertices through a position-to-index map. That map and the cell list are
 * static, so they are shared by every instance and cleared at the start of each rebuild.
 */
using System.Collections.Generic ;
using UnityEngine ;
public class RegionGrid : MonoBehaviour {
	MeshFilter meshFilter ;
	public GridAttributes gridAttribute ;

	/// <summary>
	/// Keys are cell corners at half-integer positions. Values start at 0 and are replaced by real
	/// vertex indices in the second pass. Because values are shorts, indices are limited to 32767.
	/// </summary>
	static Dictionary<Vector2, short> vertexIndexes = new Dictionary<Vector2, short>(4096) ; // Dynamic Scene의 Occupant grid는 일반 Occupant grid 보다 Grid가 많음
	static List<Vector2> grids = new List<Vector2> (1024) ;

	// Use this for initialization
	void Awake(){
		meshFilter = gameObject.GetComponent<MeshFilter> () ;
		meshFilter.mesh = new Mesh () ;
	}

	void Start () {
		GenerateMesh (gridAttribute) ;
	}

	public void GenerateMesh(GridAttributes gridAttr){
		vertexIndexes.Clear () ;
		grids.Clear () ;

		bool isOutdoor = DataManager.Instance.IsOutdoor () ;
		Rect rect = GridSystem.Instance.GetDimension (isOutdoor) ;

		// First pass visits cells at integer coordinates. Each qualifying cell records its four
		// corners at ±0.5; for example, cell (3,4) adds (2.5,3.5), (3.5,3.5), (2.5,4.5) and
		// (3.5,4.5), and corners already present are not added twice.
		for( float y = rect.yMin ; y < rect.yMax ; ++y){
			for( float x = rect.xMin ; x < rect.xMax ; ++x){
				Grid g = GridSystem.Instance.GetGrid(isOutdoor, (int)x, (int)y) ;

				if( g.TestGridAttribute(gridAttr) && !g.TestOccupant(GridOccupants.Site)){
					Vector2 p0 = new Vector2(x, y) ;
					grids.Add(p0) ;

					Vector2 p1 = new Vector2(x-0.5f, y-0.5f) ; // left bottom
					Vector2 p2 = new Vector2(x+0.5f, y-0.5f) ; // right bottom
					Vector2 p3 = new Vector2(x-0.5f, y+0.5f) ; // left top
					Vector2 p4 = new Vector2(x+0.5f, y+0.5f) ; // right top

					if(!vertexIndexes.ContainsKey(p1)){ vertexIndexes.Add(p1, 0) ; }
					if(!vertexIndexes.ContainsKey(p2)){ vertexIndexes.Add(p2, 0) ; }
					if(!vertexIndexes.ContainsKey(p3)){ vertexIndexes.Add(p3, 0) ; }
					if(!vertexIndexes.ContainsKey(p4)){ vertexIndexes.Add(p4, 0) ; }
				}
			}
		}


		meshFilter.mesh.Clear() ;

		Vector3[] vertices = new Vector3[vertexIndexes.Count] ;
		Vector2[] uvs = new Vector2[vertexIndexes.Count] ;
		Vector3[] normals = new Vector3[vertexIndexes.Count] ;
		for(int i = 0 ; i < normals.Length ; ++i){
			normals[i] = Vector3.up ;
		}


		int index ;
		index = 0 ;
		float u ;
		float v ;
		u = 0.0f ;
		v = 0.0f ;
		// Second pass walks every possible corner row by row from min-0.5, so vertex indices
		// follow y, then x. u and v grow by 0.5 per step whether or not a corner exists: the
		// corner at xMin-0.5 gets u=0, the next one gets u=0.5.
		for( float y = rect.yMin - 0.5f ; y < (rect.yMax + 0.5f) ; ++y){
			for( float x = rect.xMin - 0.5f ; x < (rect.xMax + 0.5f) ; ++x){
					Vector2 v2 = new Vector2(x, y) ;
					if (vertexIndexes.ContainsKey (v2)) {
						vertexIndexes [v2] = (short)index ;
						vertices [index] = new Vector3 (x, 0, y) ;
						uvs [index] = new Vector2 (u, v) ;

						++index ;
					}
					u += 0.5f ;
			}
			u = 0.0f ;
			v += 0.5f ;
		}



		int[] triangles = new int[grids.Count * 6] ;
		index = 0 ;

		// Each cell becomes two triangles: (bottom-left, top-left, bottom-right) and
		// (bottom-right, top-left, top-right). Both wind clockwise seen from above, so they face
		// +y to match the normals.
		foreach(Vector2 g in grids) {
			triangles[index++] = vertexIndexes[new Vector2(g.x-0.5f, g.y-0.5f)] ;
			triangles[index++] = vertexIndexes[new Vector2(g.x-0.5f, g.y+0.5f)] ;
			triangles[index++] = vertexIndexes[new Vector2(g.x+0.5f, g.y-0.5f)] ;
			triangles[index++] = vertexIndexes[new Vector2(g.x+0.5f, g.y-0.5f)] ;
			triangles[index++] = vertexIndexes[new Vector2(g.x-0.5f, g.y+0.5f)] ;
			triangles[index++] = vertexIndexes[new Vector2(g.x+0.5f, g.y+0.5f)] ;
		}

		meshFilter.mesh.vertices = vertices ;
		meshFilter.mesh.uv = uvs ;
		meshFilter.mesh.normals = normals ;
		meshFilter.mesh.SetTriangles(triangles, 0) ;
		meshFilter.mesh.RecalculateBounds() ;


		// The occupant texture is refreshed before it is bound to the material's _OccupantTex
		// slot.
		GridSystem.Instance.UpdateOccupantTexture() ;
		GetComponent<Renderer>().material.SetTexture("_OccupantTex", GridSystem.Instance.occupantTexture) ;
	}
}
