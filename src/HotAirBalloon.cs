/*
 * Sets the Identity id type to IdentifierType.HotAirBallon when the object starts.
 */
using UnityEngine;

[RequireComponent(typeof(TraitTouchable))]
public class HotAirBalloon : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GOHelper.GetComponent<Identity>(gameObject).instanceID.idType = IdentifierType.HotAirBallon;
	}
}
