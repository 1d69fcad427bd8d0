using UnityEngine;

/// <summary>
/// Turns this object to face the main camera every frame while enabled (name plates, icons).
/// </summary>
public class LookAtCamera : MonoBehaviour
{
    void LateUpdate()
    {
        Camera camera = Camera.main;
        if (camera != null)
        {
            transform.rotation = camera.transform.rotation;
        }
    }
}
