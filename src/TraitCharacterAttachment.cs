/*
 * Holds one Blueprint socket value set in the inspector; no behavior.
 */
using UnityEngine ;

public class TraitCharacterAttachment : MonoBehaviour {
	public QuavaRix.Blueprint.Socket socket ;
}
