/*
 * Holds male and female body, hair and face part IDs with inspector defaults, plus hair and skin
 * color reference IDs that default to zero.
 */
using UnityEngine;

public class TraitMannequin : MonoBehaviour
{
	public int PartMaleBodyID = 10001;
	public int PartMaleHairID = 10000;
	public int PartMaleFaceID = 10002;
	public int PartFemaleBodyID = 10004;
	public int PartFemaleHairID = 10003;
	public int PartFemaleFaceID = 10005;

	public int PartMaleHairColorRefID;
	public int PartMaleSkinColorRefID;
	public int PartFemaleHairColorRefID;
	public int PartFemaleSkinColorRefID;
}
