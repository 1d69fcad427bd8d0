/*
 * TryOn camera state that inherits all behaviour from CameraState.
 */
using UnityEngine;

public class CameraStateTryOn : CameraState 
{
	public CameraStateTryOn() : base(E_CAMERA_STATE.TryOn)
	{
	}
}
