/*
 * Editor-only marker: draws a red sphere at the object's position and a half-unit ray along its
 * forward direction.
 */
using UnityEngine;
using QuavaRix;
using Vector3 = UnityEngine.Vector3;
using Color = UnityEngine.Color;

public class IndoorSpawnPoint : MonoBehaviour
{
    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(transform.position, 0.1f);
        Gizmos.color = Color.red;
        Vector3 direction = transform.TransformDirection(Vector3.forward) * 0.5f;
        Gizmos.DrawRay(transform.position, direction);
    }
}
