/*
 * Holds camera options: yaw range, yaw, zoom rate and look-at position.
 */
using UnityEngine;

public class TraitIndoorCamera : MonoBehaviour
{
    public CameraOptionMinMax yawRange;
    public CameraOptionFloat yaw;
    public CameraOptionFloat zoomRate;
    public CameraOptionVector2 lookAtPos;
}
