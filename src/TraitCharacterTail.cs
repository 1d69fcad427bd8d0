/*
 * Stores an animSetName string set in the inspector; no behavior.
 */
using UnityEngine ;

public class TraitCharacterTail : MonoBehaviour {
	public string animSetName ;
}
