/*
 * Editor-only marker, drawn as a yellow sphere of radius 0.1 with a half-unit ray showing the
 * object's forward direction.
 */
using UnityEngine;
using QuavaRix;
using Vector3 = UnityEngine.Vector3;
using Color = UnityEngine.Color;

public class IndoorTargetPoint : MonoBehaviour
{
    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(transform.position, 0.1f);
        Gizmos.color = Color.yellow;
        Vector3 direction = transform.TransformDirection(Vector3.forward) * 0.5f;
        Gizmos.DrawRay(transform.position, direction);
    }
}
