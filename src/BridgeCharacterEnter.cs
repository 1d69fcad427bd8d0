using UnityEngine;

/* This class is trigger when Character is entered to bridge character enter area trigger. 
 * When the character is entered to this area, the character is instantly stop moving. 
	 * This prevent the character passing to not-yet-constructed bridge
 * 
 * 
 */
public class BridgeCharacterEnter : MonoBehaviour 
{
    /// <summary>
    /// The false argument leaves a reserved TempPaused state unresumed.
    /// </summary>
    void OnTriggerEnter(Collider other)
	{
		CharacterBase character = other.GetComponentInParent<CharacterBase>();
        if(character != null)
		{
			/* Stop immediately */
            character.StopPathMove(false);  //Consider TempPaused state is reserved. Do not resume again
		}
    }
}
