/*
 * Reading renderer.material at Start gives this object its own material instance.
 */
using UnityEngine ;

public class TraitIgnoreBatching : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Renderer renderer = GetComponent<Renderer>() ;
		if( renderer != null && renderer.material != null){
		}
	}
}
