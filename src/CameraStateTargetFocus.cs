/*
 * TargetFocus camera state that inherits all behaviour from CameraState.
 */
using UnityEngine;

public class CameraStateTargetFocus : CameraState 
{
    public CameraStateTargetFocus() : base(E_CAMERA_STATE.TargetFocus)
    {
    }
}
