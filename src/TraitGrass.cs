/*
 * Component with only an empty public constructor; no data or behavior.
 */
using UnityEngine ;

public class TraitGrass : MonoBehaviour {

	public TraitGrass () { }
}
