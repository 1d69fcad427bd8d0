/*
 * Marks its GameObject's Identity as a pond at start; nothing else runs here.
 */
using UnityEngine;
using QuavaRix.Blueprint;

[RequireComponent(typeof(TraitTouchable))]
public class Pond : MonoBehaviour
{
	public Transform pondFishSpawnPoint;

	void Start()
	{
		Identity thisIdentity = GOHelper.GetComponent<Identity>(this.gameObject);
		thisIdentity.instanceID.idType = IdentifierType.Pond;
	}
}
