/*
 * Holds an inspector-set position offset and Euler rotation; no behavior.
 */
using UnityEngine ;

public class TraitCharacterAccSocket : MonoBehaviour {

	public Vector3 offset ;
	public Vector3 eulerAngle ;
}
