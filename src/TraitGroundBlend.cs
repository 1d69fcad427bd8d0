/*
 * Component with only an empty public constructor; no data or behavior.
 */
using UnityEngine;

public class TraitGroundBlend : MonoBehaviour {

	public TraitGroundBlend () { }
}
