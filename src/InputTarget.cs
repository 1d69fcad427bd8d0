/*
 * Bundles an input ray, its screen position and the hit object with its Identity; idType is
 * Undefined when there is no Identity.
 */
using UnityEngine;

public struct InputTarget {
    public Ray inputRay;
    public Vector3 inputScreenPos;
    public GameObject target;
    public Identity identity;

    public IdentifierType idType {
        get {
            return identity != null ? identity.instanceID.idType : IdentifierType.Undefined;
        }
    }
}
