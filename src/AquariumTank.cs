/*
 * Sets the Identity id type of the tank object, and separately of its feed object, to two
 * different values when the component starts.
 */
using UnityEngine;

[RequireComponent(typeof(TraitTouchable))]
public class AquariumTank : MonoBehaviour
{
    public Transform feedObj;
    public Animation feedAnim;

    void Start()
    {
        GOHelper.GetComponent<Identity>(gameObject).instanceID.idType = IdentifierType.AquariumTank;
        GOHelper.GetComponent<Identity>(feedObj.gameObject).instanceID.idType = IdentifierType.AquariumFeed;
    }
}
